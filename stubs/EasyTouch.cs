// Stand-in for Easy Touch Controls: a touch on the button invokes onDown, its release onUp.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour {
	public UnityEvent onDown = new UnityEvent (), onUp = new UnityEvent ();
}

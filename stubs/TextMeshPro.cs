// Stand-in for TextMesh Pro: a text that keeps what it shows.
namespace TMPro {
	public class TextMeshPro : UnityEngine.MonoBehaviour {
		public string text;
	}
}

// Stand-in for Image2DLight: a 2D light that keeps its colour; nothing is drawn.
using UnityEngine;

public class Image2DLight : MonoBehaviour {
	public Color32 lightColor;
}

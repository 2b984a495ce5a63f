// Stand-in for 2D Toolkit's sprite: it holds the colour and sorting order that the scripts read and
// write, and draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color (1, 1, 1, 1);
	public int SortingOrder;
}

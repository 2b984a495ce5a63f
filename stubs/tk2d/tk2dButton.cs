// Stand-in for 2D Toolkit's button: a behaviour that can be enabled; the host clicks it with
// SendMessage.
using UnityEngine;

public class tk2dButton : MonoBehaviour {
}

// A plain stand-in for NGUI, the UI toolkit: the label and scroll bar that src/ reads and writes.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIScrollBar : MonoBehaviour {
	// Not clamped: Collector lets the shake meter pass 1.
	public float barSize;
	public float scrollValue;
}

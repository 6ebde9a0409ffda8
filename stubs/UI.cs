// Stand-in for 2D Toolkit and NGUI.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {

	public event Action OnClick;

	// The host's tap
	public void Click() {
		OnClick();
	}
}

public static class NGUITools {

	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}
}

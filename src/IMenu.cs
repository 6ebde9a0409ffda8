using UnityEngine;

public abstract class IMenu : MonoBehaviour {

	// The GameObject stays active, so Update and coroutines go on.
	public bool shown;

	public virtual void Show() {
		shown = true;
	}

	public virtual void Hide() {
		shown = false;
	}

	public abstract void OnBackButtonPressed();
}

using System.Collections.Generic;
using UnityEngine;

public class NMenuManager : MonoBehaviour {

	public static NMenuManager Manager;

	public AVConsentForm consentForm;

	// The open menus, the top one last
	private List<IMenu> m_Menus = new List<IMenu>();

	void Awake() {
		Manager = this;
	}

	public void DisplayConsentForm() {
		// Asked every frame; Show runs once per opening.
		if(!m_Menus.Contains(consentForm)) {
			m_Menus.Add(consentForm);
			consentForm.Show();
		}
	}

	public void HideConsentForm() {
		if(m_Menus.Remove(consentForm)) {
			consentForm.Hide();
		}
	}

	public void PopMenu() {
		IMenu menu = m_Menus[m_Menus.Count - 1];
		m_Menus.Remove(menu);
		menu.Hide();
	}
}

using UnityEngine;

public class MenuDeath : MonoBehaviour {

	// The rating offer
	public GameObject Rate1;
}

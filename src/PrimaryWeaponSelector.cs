/*
 * Holds a weapon image and routes clicks on its own Button to Click, wired once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrimaryWeaponSelector : MonoBehaviour {
	[SerializeField] internal Image weaponImage;

	private void Awake () {
		transform.GetComponent<Button> ().onClick.AddListener (Click);
	}

	private void Click () {
		
	}
}

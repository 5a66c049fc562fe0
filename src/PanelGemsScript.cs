using UnityEngine;

/// <summary>
/// The gem offer.
/// </summary>
public class PanelGemsScript : MonoBehaviour {

	public GameObject mainGO;

	public void Show () {
		mainGO.SetActive(true);
	}
}

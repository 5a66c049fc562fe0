using UnityEngine;

/// <summary>
/// A tab of the menu.
/// </summary>
public class ButtonMenuScript : MonoBehaviour {

	public GameObject highlight;

	public void Show () {
		highlight.SetActive(true);
	}

	public void Reset () {
		highlight.SetActive(false);
	}
}

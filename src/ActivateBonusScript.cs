using UnityEngine;

/// <summary>
/// A bonus button of the level.
/// </summary>
public class ActivateBonusScript : MonoBehaviour {

	public GameObject readyGO;

	/// <summary>
	/// Shows the button as ready again.
	/// </summary>
	public void Reset () {
		readyGO.SetActive(true);
	}
}

/*
 * At start, activates this object for Android, deactivates it for iOS and leaves it unchanged for
 * amazon.
 */
using UnityEngine;

public class OSHiderScript : MonoBehaviour {

	public enum visible{Android, iOS, amazon};
	public visible OS;

	void Start () {
		if (OS == visible.Android) {
			this.gameObject.SetActive(true);
		}

		if (OS == visible.iOS) {
			this.gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// The player's revivals and the end of its nitro.
/// </summary>
public class PlayerController : MonoBehaviour {

	private Vector3 startPosition;
	private NitroScript nitro;

	void Awake () {
		startPosition = transform.position;
		nitro = GetComponent<NitroScript>();
	}

	/// <summary>
	/// Revives the player at pos.
	/// </summary>
	public void ForceRez (Vector3 pos) {
		transform.position = pos;
	}

	/// <summary>
	/// Puts the player back at its start position at once.
	/// </summary>
	public void FasterRez () {
		transform.position = startPosition;
	}

	public void StopUsingNitro () {
		nitro.StopUsingNitro();
	}
}

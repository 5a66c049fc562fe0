/*
 * Pulls the player toward this object's position while the player is airborne inside its trigger.
 * The trigger callbacks set and clear the inside flag. FixedUpdate then moves the player on each
 * physics step until the player lands, and landing also clears the flag.
 */
using UnityEngine;

public class MagnetWallScript : MonoBehaviour {

	public CharacterController player;
	public bool inside;
	public float speed;

	private Transform playerTransform; 
	private Transform myTransform;

	void Awake () {
		if(GameObject.Find("Voulpy")){
			player = GameObject.Find("Voulpy").GetComponent<CharacterController>();
			playerTransform = player.GetComponent<Transform>();
		}
		myTransform = GetComponent<Transform>();

	}

	void Start () {
	
	}

	void FixedUpdate () {

		if(inside){
		if(!player.isGrounded){
			// Lerp moves the player a fraction Time.deltaTime * speed of the remaining gap on each
			// step. For example, 0.02 * 5 = 0.1 closes 10% of the gap per step, so the pull slows
			// as the player nears the centre.
			playerTransform.position = Vector3.Lerp(player.transform.position, myTransform.position, Time.deltaTime * speed);
		}else{
			inside = false;
		}
		}
	}


	void OnTriggerEnter (Collider other) {
		// Any collider entering the trigger sets the flag, not only the player.
		inside = true;
	}

	void OnTriggerExit (Collider other) {
		inside = false;
	}
}

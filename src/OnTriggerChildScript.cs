/*
 * When an object tagged Player enters the trigger, calls the method named in nameFonction on
 * parentGo, passing 1.
 */
using UnityEngine;


public class OnTriggerChildScript : MonoBehaviour {

	public GameObject parentGo;
	public string nameFonction;

	void Awake () {

	}

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player"){
			parentGo.SendMessage(nameFonction, 1);
		}
	}
}

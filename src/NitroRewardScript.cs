/*
 * Plays a timed reveal each time this object is enabled. A coroutine activates the entries one by
 * one. Update plays a pulse animation on all of them two seconds before the deadline. The object
 * deactivates itself once timeToGetAll seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class NitroRewardScript : MonoBehaviour {

	public GameObject[] allNitroGold;
	public Animator[] animNitro;

	public float framerate = 0.05f;
	public int timeToGetAll = 5;
	float startTime;
	int pos = 0;
	bool pulse = false; 

	void Awake () {
		// Replaces any inspector value with one Animator per entry of allNitroGold, in the same
		// order.
		animNitro = new Animator[allNitroGold.Length];
		for (int i = 0; i < allNitroGold.Length; i++) {
			animNitro[i] = allNitroGold[i].GetComponentInChildren<Animator>();
		}
	}

	void OnEnable () {
		pos = 0;
		pulse = false;
		StartCoroutine("DelayNitro");
		// Uses real time since startup, so the deadline ignores Time.timeScale.
		startTime = Time.realtimeSinceStartup + timeToGetAll;
	}

	/// <summary>
	/// Each run shows the next entry, waits framerate seconds and then starts a new run. With 10
	/// entries at 0.05 s, the last one appears after about 0.45 s.
	/// </summary>
	IEnumerator DelayNitro(){
		allNitroGold[pos++].SetActive(true);
		yield return new WaitForSeconds(framerate);
		if(pos < allNitroGold.Length) {
			StartCoroutine("DelayNitro");
		}
	}

	void Start () {
	
	}
	
	void Update () {

		if(!pulse){
			// The pulse flag makes the animations start only once per enable.
			if( startTime - 2 < Time.realtimeSinceStartup){
				pulse = true;
				for (int i = 0; i < animNitro.Length; i++) {
					animNitro[i].Play("NitroGoldPulse");
				}
			}
		}

		if(startTime < Time.realtimeSinceStartup){
			this.gameObject.SetActive(false);
		}
	}
}

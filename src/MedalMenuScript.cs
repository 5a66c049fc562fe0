/*
 * Shows the medal earned on one level in a UI image. Awake reads the level's best time from
 * PlayerPrefs, fetches that level's thresholds from the MedalReference object and picks a sprite
 * from the first threshold the time meets.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames.BasicApi.SavedGame;

public class MedalMenuScript : MonoBehaviour {

	public int level;
	public WorldMenuLevelScript worldMenu;
	public Color[] colors;
	private Image myImage;
	private MedalReferenceScript medalReference;

	void Awake () {
		level = worldMenu.level;
		// -1 marks a level with no stored record, and in that case the image is left as it is.
		float bestRecord = PlayerPrefs.GetFloat("best_record" + level, -1f);
		medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
		myImage = gameObject.GetComponent<Image>();


		int[] timer = medalReference.GetTimer(level);

		if(bestRecord != -1){
			myImage.color = colors[1];
			// Lower times rank higher. For example, with thresholds {_, 60, 45} a record of 50
			// misses index 2 but meets index 1, which gives the second sprite.
			if(bestRecord <= timer[2]){
				myImage.sprite = Resources.Load<Sprite>("icon_gold");
			}else if (bestRecord <= timer[1]){
				myImage.sprite = Resources.Load<Sprite>("medaille fer");
			}else{
				myImage.sprite = Resources.Load<Sprite>("medaille bois");
			}
		}else{
		}

	}

	/// <summary>
	/// Shows the gold sprite, tinted with colors[0].
	/// </summary>
	void GreyImage(){
		myImage.sprite = Resources.Load<Sprite>("icon_gold");
		myImage.color = colors[0];
	}



}

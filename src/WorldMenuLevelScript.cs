/*
 * Sets the title to localized string 7 followed by this level number, in upper case. level starts
 * at -1 unless it is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMenuLevelScript : MonoBehaviour {

	public Text title;
	public int level = -1;

	void Start () {

		title.text = (LanguageScript.get_string(7) + " " + level).ToUpper();

	}
	

}

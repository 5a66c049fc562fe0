using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card of the daily shop. Its icon is the Resources sprite named as the card.
/// </summary>
public class OneCardScript : MonoBehaviour {

	public enum card {fly, tnt, nitro, life, shield, sleep, speed};

	public card currCard;
	public Image icon;

	/// <summary>
	/// A newly drawn card.
	/// </summary>
	public void ResetCard (card c) {
		ShowCard(c);
	}

	/// <summary>
	/// The stored card, shown again.
	/// </summary>
	public void SameCard (card c) {
		ShowCard(c);
	}

	private void ShowCard (card c) {
		currCard = c;
		icon.sprite = Resources.Load<Sprite>(c.ToString());
	}
}

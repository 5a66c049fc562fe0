/*
 * Shows a store product's localized price in this object's Text. currID picks the product, and the
 * price is read from Purchaser's static store controller. Nothing happens until purchasing has
 * finished initializing.
 */
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using ChartboostSDK;
using LapinerTools.RSG;

public class LocalizePriceScript : MonoBehaviour
{
    public enum id
    {
        tier_1,
        tier_2,
        tier_3,
        tier_4,
        tier_5,
        tier_6,
        tier_ads,
        tier_promo
    }

    private Text myText;
	public bool refreshInstant;

	/// <summary>
	/// tier_1 to tier_6 map to Purchaser constants A to F in order, but tier_ads maps to G
	/// ("remove_ads") and tier_promo maps to H ("promo_start"), so the letters do not follow the
	/// enum order.
	/// </summary>
	public id currID;

    public static bool onlyOnce = false;
    
   	private void Awake()
    {
		myText = GetComponent<Text>();
    }

    private void Start()
    {
        if (refreshInstant)
            RefreshPrice();
    }

    public void RefreshPrice()
    {
        IStoreController controller = Purchaser.GetController();

		// The controller stays null until Purchaser's OnInitialized has run. Calling this earlier
		// leaves the text untouched, and the call must be repeated later to show a price.
		if (controller == null)
			return;

        string price = string.Empty;

		if(currID == id.tier_1)
				price =	controller.products.WithID(Purchaser.kProductIDConsumableA).metadata.localizedPriceString;
		else if(currID == id.tier_2)
				price =	controller.products.WithID(Purchaser.kProductIDConsumableB).metadata.localizedPriceString;
		else if(currID == id.tier_3)
				price =	controller.products.WithID(Purchaser.kProductIDConsumableC).metadata.localizedPriceString;
		else if(currID == id.tier_4)
				price =	controller.products.WithID(Purchaser.kProductIDConsumableD).metadata.localizedPriceString;
        else if (currID == id.tier_5)
            price = controller.products.WithID(Purchaser.kProductIDConsumableE).metadata.localizedPriceString;
        else if (currID == id.tier_6)
            price = controller.products.WithID(Purchaser.kProductIDConsumableF).metadata.localizedPriceString;
        else if (currID == id.tier_ads)
            price = controller.products.WithID(Purchaser.kProductIDConsumableG).metadata.localizedPriceString;
        else if(currID == id.tier_promo)
            price = controller.products.WithID(Purchaser.kProductIDConsumableH).metadata.localizedPriceString;

        // An empty price leaves whatever text the label already had.
        if (myText && price != string.Empty)
        {
            myText.text = price;
        }
        
        // This flag is static, so one successful call by any instance sets it for all of them.
        if(!onlyOnce)
            onlyOnce = true;
    }
}

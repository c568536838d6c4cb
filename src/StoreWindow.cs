/*
 * Credits purchased store items as cash: while enabled it listens to
 * PurchaseHandler.ItemPurchasedSuccessFully, matches the item id against itemIds, adds the paired
 * itemValues entry to the saved cash preference and refreshes CashText.
 */
using UnityEngine;
using UnityEngine.UI;
public class StoreWindow : MonoBehaviour
{	
	public string[] itemIds;
	public int[] itemValues;
	public Text CashText;
	public string CashPreferenceName ="Cash";
	
	/// <summary>
	/// Purchases completed while this window is disabled are not credited here.
	/// </summary>
	void OnEnable()
	{
		PurchaseHandler.ItemPurchasedSuccessFully += StoreItemsPurchase;
	}
	
	void OnDisable()
	{
		PurchaseHandler.ItemPurchasedSuccessFully -= StoreItemsPurchase;
	}

	public void StoreItemsPurchase(string itemname ,string itemId)
	{
		for (int i = 0; i < itemIds.Length; i++) 
		{
			// itemIds and itemValues pair by index; ids {a,b} with values {100,500} make buying b
			// add 500. The first match wins and an unknown id changes nothing.
			if(itemId == itemIds[i])
			{
				PlayerPrefs.SetInt(CashPreferenceName, PlayerPrefs.GetInt(CashPreferenceName) + itemValues[i]);
				CashText.text = PlayerPrefs.GetInt(CashPreferenceName).ToString ();
				break;
			}
		}
	}	
}

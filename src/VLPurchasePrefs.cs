using UnityEngine;

/// <summary>
/// The store's prices, kept by item id.
/// </summary>
public class VLPurchasePrefs
{
	const string ItemPriceKey = "ItemPrice_";

	public static string GetItemPrice(int itemId)
	{
		return PlayerPrefs.GetString(ItemPriceKey + itemId);
	}

	public static void SetItemPrice(int itemId, string price)
	{
		PlayerPrefs.SetString(ItemPriceKey + itemId, price);
	}
}

/*
 * Asks the Android price plugin for an item's price as one JSON string that also carries the name
 * of the object and method to receive the answer. The four constant pairs name those receivers for
 * the road map, extra story, bundle story and initial download screens.
 */
using UnityEngine;
using System.Collections.Generic;

public class VLProductInfo
{
	public const string retRoadMapObject = "RoadMapController";
	public const string retRoadMapMethod = "GetItemPriceEnd";

	public const string retExtraStoryObject = "ExtraStoryController";
	public const string retExtraStoryMethod = "GetExtraItemPriceEnd";

	public const string retBundleStoryObject = "BundleStoryController";
	public const string retBundleStoryMethod = "GetBundleItemPriceEnd";

	public const string retInitDlObject = "InitDownloadController";
	public const string retInitDlMethod = "GetInitDlItemPriceEnd";

	public static void getItemPrice(string productId, string itemId, string retObj, string retMethod)
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic ["itemId"] = itemId;
		dic ["productId"] = productId;
		dic ["return_object_name"] = retObj;
		dic ["return_method_name"] = retMethod;
		// For example, productId "p1" and itemId "i1" with the road map pair give one JSON object
		// with four string fields.
		string str = Util.MiniJson.Serialize (dic);

		VLAndroidPlugin.Price.Call (str);
	}
}

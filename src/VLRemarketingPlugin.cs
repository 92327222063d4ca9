/*
 * Sends remarketing screen-name tags to the Android remarketing plugin for app start, name
 * registration, prologue reading and finished free reading. The purchase tag is only handed out
 * through its getter. The private constructor leaves only static access.
 */
using System.Collections.Generic;
using UnityEngine;

public class VLRemarketingPlugin
{
	private VLRemarketingPlugin()
	{
	}

	/// <summary>
	/// Each tag is the site's remarketing domain plus a fixed suffix. It is computed once during
	/// static initialization, so later changes to the domain are not seen.
	/// </summary>
	private static string TagAppStart = VLSiteData.Site.RemarketingDomain + "_starting";
	private static string TagNameRegister = VLSiteData.Site.RemarketingDomain + "_username";
	private static string TagReadPrologue = VLSiteData.Site.RemarketingDomain + "_prologue";
	private static string TagReadFree = VLSiteData.Site.RemarketingDomain + "_finishedreading-free";
	private static string TagPurchase = VLSiteData.Site.RemarketingDomain + "_purchase";

	public static void ReportAppStart()
	{
		Report(TagAppStart);
	}

	public static void ReportNameRegister()
	{
		Report(TagNameRegister);
	}

	public static void ReportReadPrologue()
	{
		Report(TagReadPrologue);
	}

	public static void ReportReadFree()
	{
		Report(TagReadFree);
	}

	public static string GetTagPurchase()
	{
		return TagPurchase;
	}

	/// <summary>
	/// Logs the tag, then sends it as a single-field JSON object under the screen_name key.
	/// </summary>
	private static void Report(string screenName)
	{
		VLLogUtil.Log("Google Remarketing Tag : ", screenName);
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic["screen_name"] = screenName;
		string str = Util.MiniJson.Serialize(dic);
		VLAndroidPlugin.Remarketing.Call(str);
	}
}

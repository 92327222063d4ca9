/*
 * Checks that the remarketing reports print both a log line and a plugin call for each site tag,
 * and that settings from the English site reach the classes that read them.
 */
using System;
using System.IO;
using ScriptEngine.Site;
using Xunit;
using ZalnebexJson;

public class SiteTests
{
	[Fact]
	public void RemarketingReportsReachThePluginWithTheSiteTags()
	{
		StringWriter output = new StringWriter();
		// The reports are seen only as console output.
		Console.SetOut(output);
		VLRemarketingPlugin.ReportAppStart();
		VLRemarketingPlugin.ReportNameRegister();
		VLRemarketingPlugin.ReportReadPrologue();
		VLRemarketingPlugin.ReportReadFree();
		// Each of the four reports must produce both a log line and a plugin call, each carrying
		// the prefixed tag.
		foreach (string tag in new[] { "starting", "username", "prologue", "finishedreading-free" })
		{
			Assert.Contains("Google Remarketing Tag : ikemenre_" + tag + Environment.NewLine, output.ToString());
			Assert.Contains(@".sendRemarketingTag({""screen_name"":""ikemenre_" + tag + @"""})", output.ToString());
		}
		Assert.Equal("ikemenre_purchase", VLRemarketingPlugin.GetTagPurchase());
	}

	[Fact]
	public void EnglishSiteSettingsReachTheirReaders()
	{
		VLSiteData site = VLSiteData.Site;
		Assert.IsType<VLIkemenreEn>(site);
		// The store URL is built from the site's package name.
		Assert.Equal("https://play.google.com/store/apps/details?id=" + site.Package, site.StoreURL);
		// A numeric id of 7 is padded to "0007" in the bundle file name.
		Assert.Equal("DlBundleStoryInfo0007.unity3d", new VLBundleSelectStoryDto(new VLJsonDictionary(@"{""gstory_type_id"": 7}")).AssetBundle);
		Assert.Equal(new UnityEngine.Color(255f, 255f, 255f, 1f), TextBoxConfig.Instance.TextColor);
		Assert.Equal(new UnityEngine.Color(0f, 0f, 0f, 1f), new BundleStoryController().PriceTextColor);
	}
}

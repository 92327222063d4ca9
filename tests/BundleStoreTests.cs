/*
 * These tests drive the bundle store scene through the engine harness. ShowSample writes empty
 * bundle files into a temporary contents folder and points PERSISTENT_DATA_PATH at it. It then
 * builds the controller, feeds it the sample list from response.json, runs frames, delivers store
 * price replies through SendMessage, and runs frames again. Item and Line find an item by its
 * story id and render its state as one line through Program.ItemLine, and Scroll moves the scroll
 * view. Parallel runs are turned off because the tests change process-wide state, such as the
 * console writer and an environment variable.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZalnebexJson;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BundleStoreTests
{
	/// <summary>
	/// Set only by ShowSample, so Item, Line and Scroll need ShowSample to run first in each test.
	/// </summary>
	BundleStoryController _controller;

	// The sample list shown as the example shows it, with bundle files for every story but 15; the store's
	// replies come once the items have loaded.
	void ShowSample(params string[] replies)
	{
		// The same folder is reused by every test and every run.
		string folder = Path.Combine(Path.GetTempPath(), "bundle-store-tests");
		Directory.CreateDirectory(folder + "/contents");
		foreach (string id in new[] { "0012", "0013", "0014", "12345" }) File.WriteAllText(folder + "/contents/DlBundleStoryInfo" + id + ".unity3d", "");
		// Deleting this file keeps story 15 without a bundle file, even if an earlier run left one
		// behind.
		File.Delete(folder + "/contents/DlBundleStoryInfo0015.unity3d");
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
		_controller = Scenes.BundleStore();
		_controller.SetBundleList(new VLBundleSelectDto(new VLJsonDictionary(File.ReadAllText("response.json"))));
		Engine.Run(60);
		// All replies go out in the same frame, with no frame run between them.
		foreach (string reply in replies) GameObject.Find("BundleStoryController").SendMessage("GetBundleItemPriceEnd", reply);
		Engine.Run(60);
	}

	BundleStoryItemController Item(string id)
	{
		// Matches the unpadded id such as "12", not "0012"; First throws if no item under the
		// scroll view has that id.
		return _controller.panelScrollView.transform.GetComponentsInChildren<BundleStoryItemController>().First(i => i._data.dto.GStoryTypeId == id);
	}

	string Line(string id)
	{
		return Program.ItemLine(_controller, Item(id));
	}

	void Scroll(float x)
	{
		// Moving the view by -viewWidth shifts each item one page left, so story 12 goes from x=0
		// to x=-960 and story 12345 from x=960 to x=0.
		_controller.panelScrollView.transform.localPosition = new Vector3(x, 0f, 0f);
		Engine.Run(60);
	}

	[Fact]
	public void ItemsInViewLoadShowAndFreeTheirArtwork()
	{
		ShowSample();
		Assert.Equal("story 12 x=0 SetAtlas atlas=DlBundleStoryInfo0012 story=button_bundle_select_0012 intro=object_bundle_storyinfo_0012 "
			+ "price=button_bundle_buy_0012 button=on alpha=1 badge= priceLabel=off ''", Line("12"));
		Assert.StartsWith("story 12345 x=960 None atlas=-", Line("12345"));
		// The atlas is kept so the test can check, after the item leaves the view, that its
		// texture was released.
		UIAtlas atlas = Item("12")._data.atlas;

		Scroll(-_controller.viewWidth);
		Assert.StartsWith("story 12 x=-960 None atlas=-", Line("12"));
		Assert.True(atlas.spriteMaterial.mainTexture == null);
		Assert.StartsWith("story 12345 x=0 SetAtlas atlas=DlBundleStoryInfo12345", Line("12345"));

		// Category "2" hides story 12 and lays out 14 at x=0 and 15 at x=240; story 15 stays
		// without an atlas because its file is missing.
		_controller.ChangeCategory("2");
		Engine.Run(60);
		Assert.False(Item("12").gameObject.activeSelf);
		Assert.StartsWith("story 14 x=0 SetAtlas atlas=DlBundleStoryInfo0014", Line("14"));
		Assert.StartsWith("story 15 x=240 None atlas=-", Line("15"));
	}

	[Fact]
	public void StoryListIsParsedFromTheServerReply()
	{
		// Entries b and c share id 12345.
		VLBundleSelectDto dto = new VLBundleSelectDto(new VLJsonDictionary(@"{""story"": {
			""a"": {""gstory_type_id"": ""12"", ""buy_flag"": ""1"", ""payment_flag"": ""0""},
			""b"": {""gstory_type_id"": ""12345"", ""product_number"": ""p1""},
			""c"": {""gstory_type_id"": ""12345"", ""product_number"": ""p2""}}, ""download_file_bundle_last_update"": 1700000000}"));
		// The id "12" is padded to four digits for file and atlas names, while "12345" keeps all
		// five.
		VLBundleSelectStoryDto story = dto.getStoryDto("12");
		Assert.Equal("DlBundleStoryInfo0012.unity3d", story.AssetBundle);
		Assert.Equal("button_bundle_buy_0012.png", story.BuyButtonImageFileName);
		Assert.True(story.IsBuyFlag);
		Assert.False(story.IsPaymentFlag);
		Assert.Equal("DlBundleStoryInfo12345", dto.getStoryDto("12345").Atlas);
		// For a repeated id the later entry, p2, is returned, yet the list below still holds all
		// three entries.
		Assert.Equal("p2", dto.getStoryDto("12345").ProductNumber);
		Assert.Equal(3, dto.GStoryBundleList.Count);
		Assert.Null(dto.getStoryDto("99"));
		// The numeric timestamp is read back as a string.
		Assert.Equal("1700000000", dto.DownloadBundleStoryFileLastUpdate);
	}

	[Fact]
	public void PriceButtonAndPaidBadgeFollowTheFlags()
	{
		ShowSample();
		Assert.Contains("button=on alpha=1 badge= ", Line("12"));
		// Both items that are not on sale are drawn at half alpha; only story 13 carries the paid
		// badge.
		Assert.Contains("button=off alpha=0.5 badge=button_select_paid ", Line("13"));
		Assert.Contains("button=off alpha=0.5 badge= ", Line("14"));
	}

	[Fact]
	public void ItemScrolledBackReloadsItsArtwork()
	{
		ShowSample();
		Scroll(-_controller.viewWidth);
		// Returning to the first page loads story 12 again, with a new texture.
		Scroll(0f);
		Assert.StartsWith("story 12 x=0 SetAtlas atlas=DlBundleStoryInfo0012", Line("12"));
		Assert.True(Item("12")._data.atlas.spriteMaterial.mainTexture != null);
	}

	[Fact]
	public void MissingBundleFileIsDownloadedAgainAndLoadsOnceItIsThere()
	{
		ShowSample();
		// Story 15 has no file, so it gets no atlas; its version pref is set to 0 and
		// InitErrorFlag to 1, while story 14 next to it still loads.
		Assert.StartsWith("story 15 x=720 None atlas=- story= ", Line("15"));
		Assert.Equal(0, PlayerPrefs.prefs["DlVersion_DlBundleStoryInfo0015.unity3d"]);
		Assert.Equal(1, PlayerPrefs.prefs["InitErrorFlag"]);
		Assert.StartsWith("story 14 x=480 SetAtlas atlas=DlBundleStoryInfo0014", Line("14"));

		File.WriteAllText(VLDeviceSetting.ContentsCacheFolder + "/DlBundleStoryInfo0015.unity3d", "");
		// After the file exists, a one-unit scroll (720 to 719) is enough for story 15 to load.
		Scroll(-1f);
		Assert.StartsWith("story 15 x=719 SetAtlas atlas=DlBundleStoryInfo0015", Line("15"));
	}

	[Fact]
	public void PricesAreAskedOfTheStoreAndTheReplyShowsOnItsItem()
	{
		StringWriter output = new StringWriter();
		// The store plugin call is seen only as console output, so the console is captured.
		Console.SetOut(output);
		ShowSample(@"{""itemId"": ""101"", ""price"": ""$1.99""}", @"{""itemId"": ""102"", ""price"": ""$2.99""}");
		// The request printed for story 12 carries itemId 101 and productId p12, and nothing with
		// itemId 102 is printed.
		Assert.Contains(@"getItemPrice({""itemId"":""101"",""productId"":""p12"",""return_object_name"":""BundleStoryController"",""return_method_name"":""GetBundleItemPriceEnd""})", output.ToString());
		Assert.DoesNotContain(@"""itemId"":""102""", output.ToString());
		// The reply's price appears on story 12 in the site's price colour; story 13 gets no
		// label.
		Assert.EndsWith("priceLabel=on '$1.99'", Line("12"));
		Assert.Equal(VLSiteData.Site.PriceTextColor, Item("12").transform.FindChild(_controller.lableBundleStoryPriceName).GetComponent<UILabel>().color);
		Assert.EndsWith("priceLabel=off ''", Line("13"));
		// Both replies came in one frame: the load that the first one started was stopped, not left beside the second.
		Assert.Equal(1, Engine.objects.Count(o => o.name == "DlBundleStoryInfo0012" && o.GetComponent<UIAtlas>() != null));
	}
}

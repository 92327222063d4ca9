// Does the host's part for each job: builds what a scene would hold, runs frames and prints what shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using ScriptEngine;
using UnityEngine;
using ZalnebexJson;

public static class Scenes
{
	// The store screen: a UI root holding the scroll view panel and the controller, the item prefab and the master atlas.
	public static BundleStoryController BundleStore()
	{
		Engine.Clear();
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		GameObject panel = new GameObject("ScrollView");
		panel.AddComponent<UIScrollView>();
		panel.transform.parent = root.transform;
		BundleStoryController controller = new GameObject(VLProductInfo.retBundleStoryObject).AddComponent<BundleStoryController>();
		controller.transform.parent = root.transform;
		controller.panelScrollView = panel;
		controller.atlasMaster = new GameObject("MasterAtlas").AddComponent<UIAtlas>();
		controller.itemPrefab = new GameObject("BundleStoryItem");
		controller.itemPrefab.SetActive(false);
		controller.itemPrefab.AddComponent<BundleStoryItemController>();
		string[] buttons = { controller.ButtonStoryName, controller.ButtonPriceName, controller.ButtonCharaIntroName };
		foreach (string name in buttons.Concat(new[] { controller.ImageBuyOkName, controller.BundleStoryPriceBgName, controller.lableBundleStoryPriceName }))
		{
			GameObject child = new GameObject(name);
			child.transform.parent = controller.itemPrefab.transform;
			if (name == controller.lableBundleStoryPriceName) child.AddComponent<UILabel>();
			else child.AddComponent<UISprite>();
			if (buttons.Contains(name)) child.AddComponent<UIButton>();
			if (name == controller.BundleStoryPriceBgName) child.GetComponent<UISprite>().enabled = false;
		}
		return controller;
	}

	// The dialog with three line labels under a line root, the width-check label, the name label, a font and the ready marker.
	public static NEnglishDialog Dialog()
	{
		Engine.Clear();
		new GameObject("ReadyDialog").AddComponent<ReadyDialog>();
		NEnglishDialog dialog = new GameObject("Dialog").AddComponent<NEnglishDialog>();
		Transform lineRoot = new GameObject("LineRoot").transform;
		lineRoot.parent = dialog.transform;
		UILabel[] lines = new UILabel[3];
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i] = new GameObject("Line" + i).AddComponent<UILabel>();
			lines[i].transform.parent = lineRoot;
			lines[i].transform.localPosition = new Vector3(0f, -35f - 24f * i, 0f);
			lines[i].fontSize = 34;
		}
		UILabel widthCheck = new GameObject("WidthCheck").AddComponent<UILabel>();
		widthCheck.fontSize = 34;
		dialog.LabelName = new GameObject("Name").AddComponent<UILabel>();
		dialog.Font = new GameObject("Font").AddComponent<UIFont>();
		foreach (var field in new Dictionary<string, object> { { "_DialogLine", lines }, { "_LineRoot", lineRoot }, { "_WidthCheckLable", widthCheck } })
			typeof(NEnglishDialog).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, field.Value);
		return dialog;
	}

	// A UI root with UIRoot and UIRootScale, and a CameraMask with its three textures, after one frame.
	public static GameObject Mask(int width, int height)
	{
		Engine.Clear();
		GameObject root = new GameObject("UI Root");
		CameraMask mask = new GameObject("CameraMask").AddComponent<CameraMask>();
		mask._UIRoot = root.AddComponent<UIRoot>();
		UIRootScale scale = root.AddComponent<UIRootScale>();
		scale.manualWidth = width;
		scale.manualHeight = height;
		mask._maskTexture = new Texture2D(16, 16);
		mask._maskTexture1 = new Texture2D(800, 200);
		mask._maskTexture2 = new Texture2D(200, 800);
		Engine.Run(1);
		return root;
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		switch (args.FirstOrDefault())
		{
			case "bundle" when args.Length >= 2: Bundle(args[1], args.Skip(2).ToArray()); return 0;
			case "dialog" when args.Length == 2: Dialog(args[1]); return 0;
			case "mask" when args.Length == 3: Mask(int.Parse(args[1]), int.Parse(args[2])); return 0;
			case "remarketing": Remarketing(); return 0;
			case "site": Site(); return 0;
		}
		Console.WriteLine("usage: example bundle RESPONSE.json [GENRE] [ITEM_ID=PRICE ...]");
		Console.WriteLine("       example dialog STORY.json");
		Console.WriteLine("       example mask WIDTH HEIGHT");
		Console.WriteLine("       example remarketing");
		Console.WriteLine("       example site");
		return 1;
	}

	static void Bundle(string response, string[] rest)
	{
		BundleStoryController controller = Scenes.BundleStore();
		controller.SetBundleList(new VLBundleSelectDto(new VLJsonDictionary(File.ReadAllText(response))));
		Engine.Run(60);
		foreach (string[] price in rest.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
			GameObject.Find(VLProductInfo.retBundleStoryObject).SendMessage(VLProductInfo.retBundleStoryMethod, JsonConvert.SerializeObject(new { itemId = price[0], price = price[1] }));
		Engine.Run(60);
		PrintItems("shown", controller);
		controller.panelScrollView.transform.localPosition = new Vector3(-controller.viewWidth, 0f, 0f);
		Engine.Run(60);
		PrintItems("moved by one view width", controller);
		string genre = rest.FirstOrDefault(a => !a.Contains('='));
		if (genre == null) return;
		controller.ChangeCategory(genre);
		Engine.Run(60);
		PrintItems("genre " + genre, controller);
	}

	public static string ItemLine(BundleStoryController c, BundleStoryItemController item)
	{
		Func<string, UIWidget> child = name => item.transform.FindChild(name).GetComponent<UIWidget>();
		UISprite story = (UISprite)child(c.ButtonStoryName), intro = (UISprite)child(c.ButtonCharaIntroName), price = (UISprite)child(c.ButtonPriceName);
		UILabel label = (UILabel)child(c.lableBundleStoryPriceName);
		object state = typeof(BundleStoryItemController).GetField("_loadStat", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
		return string.Format("story {0} x={1} {2} atlas={3} story={4} intro={5} price={6} button={7} alpha={8:0.##} badge={9} priceLabel={10} '{11}'",
			item._data.dto.GStoryTypeId, item.transform.position.x, state, item._data.atlas == null ? "-" : item._data.atlas.gameObject.name,
			story.spriteName, intro.spriteName, price.spriteName, price.GetComponent<UIButton>().enabled ? "on" : "off", price.alpha,
			((UISprite)child(c.ImageBuyOkName)).spriteName, child(c.BundleStoryPriceBgName).enabled ? "on" : "off", label.text);
	}

	static void PrintItems(string title, BundleStoryController controller)
	{
		Console.WriteLine("-- " + title);
		foreach (BundleStoryItemController item in controller.panelScrollView.transform.GetComponentsInChildren<BundleStoryItemController>())
			if (item.gameObject.activeSelf) Console.WriteLine(ItemLine(controller, item));
	}

	static void Dialog(string storyFile)
	{
		List<ArticleText> articles = JsonConvert.DeserializeObject<List<ArticleText>>(File.ReadAllText(storyFile));
		NEnglishDialog dialog = Scenes.Dialog();
		Transform lineRoot = dialog.transform.FindChild("LineRoot");
		ReadyStory.Singleton().Ready(articles);
		Engine.Run(1);
		for (int n = 0; n < articles.Count; n++)
		{
			float minX = lineRoot.localPosition.x, maxX = minX;
			Action frame = () => { Engine.Run(1); minX = Math.Min(minX, lineRoot.localPosition.x); maxX = Math.Max(maxX, lineRoot.localPosition.x); };
			if (n == 0)
			{
				for (int i = 0; i < 10; i++) frame();
				Console.WriteLine("-- tap while typing");
				dialog.gameObject.SendMessage("OnClick");
			}
			while (!dialog.IsWaitingTap) frame();
			if (articles[n].IsVibrate) for (int i = 0; i < 61; i++) frame();
			Console.WriteLine("-- article " + (n + 1));
			foreach (UILabel line in lineRoot.GetComponentsInChildren<UILabel>())
				Console.WriteLine(string.Format("'{0}' size={1} y={2}", line.text, line.fontSize, line.transform.localPosition.y));
			if (articles[n].IsVibrate)
				Console.WriteLine(string.Format("shook from x={0:0.##} to x={1:0.##}, ended at x={2}", minX, maxX, lineRoot.localPosition.x));
			dialog.gameObject.SendMessage("OnClick");
			Engine.Run(1);
		}
		Console.WriteLine("dialog hidden: " + !dialog.gameObject.activeSelf);
	}

	static void Mask(int width, int height)
	{
		GameObject root = Scenes.Mask(width, height);
		foreach (string name in new[] { "MaskTop", "MaskBottom", "MaskLeft", "MaskRight" })
		{
			Transform mask = root.transform.FindChild(name);
			UI2DSprite sprite = mask.GetComponent<UI2DSprite>();
			Console.WriteLine(string.Format("{0} pivot={1} position={2} scale={3} sprite={4}x{5}", name, sprite.pivot, mask.localPosition, mask.localScale,
				sprite.sprite2D.rect.width, sprite.sprite2D.rect.height));
		}
	}

	static void Remarketing()
	{
		VLRemarketingPlugin.ReportAppStart();
		VLRemarketingPlugin.ReportNameRegister();
		VLRemarketingPlugin.ReportReadPrologue();
		VLRemarketingPlugin.ReportReadFree();
		Console.WriteLine("purchase tag: " + VLRemarketingPlugin.GetTagPurchase());
	}

	static void Site()
	{
		VLSiteData site = VLSiteData.Site;
		Console.WriteLine("StoreURL: " + site.StoreURL);
		Console.WriteLine("Package: " + site.Package);
		Console.WriteLine("AssetExtension: " + site.AssetExtension);
		Console.WriteLine("RemarketingDomain: " + site.RemarketingDomain);
		Console.WriteLine("MenuBgm: " + site.MenuBgm);
		Console.WriteLine("ExtraSeasonId: " + site.ExtraSeasonId);
		Console.WriteLine("PriceTextColor: " + site.PriceTextColor);
		Console.WriteLine("StoryTextColor: " + site.StoryTextColor);
	}
}

using UnityEngine;
using System.Collections.Generic;
using ZalnebexJson;

/// <summary>
/// The bundle store screen: one item per story of the bundle list, laid out along x in the scroll view.
/// Items in the view range load their artwork; the others free it.
/// </summary>
public class BundleStoryController : MonoBehaviour {
	public struct ViewRange {
		public float leftX;
		public float rightX;
	}

	// Names of the item's children.
	public string ButtonStoryName = "ButtonStory";
	public string ButtonPriceName = "ButtonPrice";
	public string ButtonCharaIntroName = "ButtonCharaIntro";
	public string ImageBuyOkName = "ImageBuyOk";
	public string BundleStoryPriceBgName = "BundleStoryPriceBg";
	public string lableBundleStoryPriceName = "LabelBundleStoryPrice";

	public string SpriteButtonSelectPaidName = "button_select_paid";
	public float ButtonEnableAlpha = 1f;
	public float ButtonDisableAlpha = 0.5f;
	public UIAtlas atlasMaster;
	public GameObject panelScrollView;
	public GameObject itemPrefab;
	public float itemSpace = 240f;
	public float viewWidth = 960f;

	/// <summary>
	/// The visible window in world x.
	/// </summary>
	internal ViewRange _viewRange;

	public event System.Action OnPanelScroll;
	public event System.Action OnCategoryChanged;

	List<BundleStoryItemController> _items = new List<BundleStoryItemController>();
	float _panelX;
	Vector3 _panelStart;
	bool _listMade;

	public Color PriceTextColor {
		get { return VLSiteData.Site.PriceTextColor; }
	}

	void Start() {
		_panelStart = panelScrollView.transform.localPosition;
		_panelX = panelScrollView.transform.position.x;
		_viewRange.leftX = _panelX - itemSpace / 2;
		_viewRange.rightX = _viewRange.leftX + viewWidth;
	}

	/// <summary>
	/// Makes one item per story and asks the store for the price of each story not yet paid.
	/// </summary>
	public void SetBundleList(VLBundleSelectDto dto) {
		foreach (VLBundleSelectStoryDto story in dto.GStoryBundleList) {
			GameObject go = (GameObject)Instantiate(itemPrefab);
			go.transform.parent = panelScrollView.transform;
			go.transform.localPosition = ItemPosition(_items.Count);
			go.transform.localScale = Vector3.one;
			go.SetActive(true);

			BundleStoryItemController item = go.GetComponent<BundleStoryItemController>();
			item.Init(this);
			item.UpdateData(story, _items.Count, true);
			item.SetEvent();
			_items.Add(item);

			if (!story.IsPaymentFlag) {
				VLProductInfo.getItemPrice(story.ProductNumber, story.ItemId, VLProductInfo.retBundleStoryObject, VLProductInfo.retBundleStoryMethod);
			}
		}
		_listMade = true;
	}

	void Update() {
		float x = panelScrollView.transform.position.x;
		if (x != _panelX || _listMade) {
			_panelX = x;
			_listMade = false;
			PanelScroll();
		}
	}

	void PanelScroll() {
		if (OnPanelScroll != null) {
			OnPanelScroll();
		}
	}

	Vector3 ItemPosition(int index) {
		return new Vector3(index * itemSpace, 0f, 0f);
	}

	/// <summary>
	/// The store's reply {"itemId", "price"}: the price is kept, and the items in view load again to show it.
	/// </summary>
	public void GetBundleItemPriceEnd(string json) {
		VLJsonDictionary reply = new VLJsonDictionary(json);
		VLPurchasePrefs.SetItemPrice(reply.getInt("itemId"), reply.getString("price"));
		foreach (BundleStoryItemController item in _items) {
			item.ResetSprites();
		}
		PanelScroll();
	}

	public void EnableButton(UISprite button, bool enable) {
		button.GetComponent<UIButton>().enabled = enable;
		button.alpha = enable ? ButtonEnableAlpha : ButtonDisableAlpha;
	}

	/// <summary>
	/// Shows only the stories of the genre, all for an empty id, laid out again from the start of the list.
	/// </summary>
	public void ChangeCategory(string genreId) {
		panelScrollView.transform.localPosition = _panelStart;
		foreach (BundleStoryItemController item in _items) {
			item.gameObject.SetActive(false);
		}
		int index = 0;
		foreach (BundleStoryItemController item in _items) {
			if (string.IsNullOrEmpty(genreId) || item._data.dto.GenreId == genreId) {
				item.gameObject.SetActive(true);
				// OnDisable dropped the item's events.
				item.SetEvent();
				item.transform.localPosition = ItemPosition(index++);
			}
		}
		if (OnCategoryChanged != null) {
			OnCategoryChanged();
		}
		PanelScroll();
	}
}

/*
 * Each item in a scrolling list of bundle stories shows its images only while it is inside the
 * controller's view range, reading them from a cached asset bundle and freeing them again once it
 * leaves. UpdateData stores the story record and builds a file URL to the bundle, and SetEvent
 * subscribes the item to the controller's scroll and category events. On each scroll,
 * OnPanelScroll either resets the item or starts SetSprites. SetSprites waits for LoadAtlas, then
 * puts the atlas on the child sprites, sets up the price label and buttons, and fades the sprites
 * in. _loadStat moves from None through LoadAtlas and LoadedAtlas to SetAtlas, and Init must run
 * before SetEvent or any event, since _storyController is read throughout.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class BundleStoryItemController : MonoBehaviour {
	/// <summary>
	/// Holds the story record, its index and display order, the bundle URL and the loaded atlas;
	/// Clear destroys the atlas held here.
	/// </summary>
	internal StructBundleStoryItemData _data = new StructBundleStoryItemData();
	BundleStoryController _storyController;

    /// <summary>
    /// Only None lets OnPanelScroll start a load, and SetSprites leaves None before its first
    /// yield, so scroll events during a load don't start a second one.
    /// </summary>
    StatusBundleStoryItem   _loadStat = StatusBundleStoryItem.None;

    // Start alpha color
    Color _alphaColor = new Color( 1f, 1f, 1f, 0f );
    GameObject _loadingAnim = null;
	// Use this for initialization
	void Awake () {
		_data = new StructBundleStoryItemData();

        // The loading indicator sits at the item's local origin at unit scale and stays hidden
        // until SetSprites runs.
        _loadingAnim = (GameObject)Instantiate(Resources.Load("Prefabs/ItemLoading"));
        _loadingAnim.transform.parent = transform;
        _loadingAnim.transform.localScale = Vector3.one;
        _loadingAnim.transform.localPosition = Vector3.zero;
        _loadingAnim.SetActive(false);
	}

	public void Init( BundleStoryController storyController ) {
		_storyController = storyController;
	}

	public void UpdateData( VLBundleSelectStoryDto dto, int index, bool displayOrder ) {
		string path = VLDeviceSetting.ContentsCacheFolder + "/" + dto.Atlas + "." + VLSiteData.Site.AssetExtension;
		path = "file://" + path;
		_data.assetBundle_url = path;
        _data.dto = dto;
        _data.index = index;
        _data.displayOrder = displayOrder;
	}

    void OnPanelScroll () {
        // With leftX -2, rightX 2 and x 3 the item is out of view and freed; at x 1 and state None
        // it starts loading.
        if( _storyController._viewRange.rightX < transform.position.x 
		 || transform.position.x < _storyController._viewRange.leftX )
        {
            ResetSprites();
        }
        else if( _loadStat == StatusBundleStoryItem.None ) {
            StartCoroutine( SetSprites() );
        }
    }

    /// <summary>
    /// OnDisable removes both handlers, so an item that is enabled again needs another call.
    /// </summary>
    public void SetEvent() {
        _storyController.OnPanelScroll += OnPanelScroll;
        _storyController.OnCategoryChanged += OnCategoryChanged;
    }

	void OnDestroy() {
		Clear();
	}

	/// <summary>
	/// Leaves a disabled item with no texture, no event handlers and state None, so it loads afresh
	/// later.
	/// </summary>
	void OnDisable() {
		InVisilbe();
		Clear();
		if( _storyController != null ) {
			_storyController.OnPanelScroll -= OnPanelScroll;
			_storyController.OnCategoryChanged -= OnCategoryChanged;
		}
        _loadStat = StatusBundleStoryItem.None;
	}

    /// <summary>
    /// Every item is hidden and freed; those still in view load again on the next scroll event,
    /// because their state is back to None.
    /// </summary>
    void OnCategoryChanged () {
        InVisilbe();
        ResetSprites();
    }

    public void ResetSprites() {
        // Stops a load under way, so the next one does not run beside it and overwrite its atlas.
        StopAllCoroutines();
        InVisilbe();
        Clear();
        _loadStat = StatusBundleStoryItem.None;
	}

	public void InVisilbe() {
		UISprite[] sprites = transform.GetComponentsInChildren< UISprite >();
        foreach( UISprite s in sprites ) {
            s.gameObject.GetComponent< UIWidget >().color = _alphaColor;
        }
	}
	
    /// <summary>
    /// Destroys the texture, then the material, then the atlas, since each is reached through the
    /// next; the true flag lets objects loaded from a bundle be destroyed. Errors are only logged,
    /// so OnDisable and OnDestroy still finish.
    /// </summary>
    void Clear() {
        try {
            if( _data.atlas != null ) {
                if( _data.atlas.spriteMaterial.mainTexture != null ) {
                    DestroyImmediate( _data.atlas.spriteMaterial.mainTexture, true );
                }
                DestroyImmediate( _data.atlas.spriteMaterial, true );
                DestroyImmediate( _data.atlas, true );
                _data.atlas = null;
                Resources.UnloadUnusedAssets();
            }
        }catch(System.Exception e) {
            VLLogUtil.Log( "BundleStoryItemController ... " + gameObject + ": " + e.Message + " @" + e.StackTrace );
        }
    }
    
    void FadeIn() {
        UISprite[] sprites = transform.GetComponentsInChildren< UISprite >();
        foreach( UISprite s in sprites ) {
            AttachAndPlayAlphaTween( s.gameObject );
        }
    }
    
    /// <summary>
    /// The tween is added once per sprite, fading from 0 to 1 over half a second; later calls reuse
    /// it, rewind it to the start and play it again.
    /// </summary>
    void AttachAndPlayAlphaTween( GameObject go ) {
        TweenAlpha tw = go.GetComponent< TweenAlpha >();
        if( tw == null ) {
            tw = go.AddComponent< TweenAlpha >();
            tw.from = 0f;
            tw.to = 1.0f;
            tw.duration = 0.5f;
            tw.animationCurve = AnimationCurve.EaseInOut( 0, 0, 1, 1 );
        }
        tw.tweenFactor = 0;
        tw.PlayForward();
    }

    

	public IEnumerator SetSprites() {
        _loadingAnim.SetActive(true);

        _loadStat = StatusBundleStoryItem.LoadAtlas;
        yield return StartCoroutine( LoadAtlas() );
        // A failed load leaves the item in None, so it loads again the next time it is in view.
        if( _data.atlas == null ) {
            _loadStat = StatusBundleStoryItem.None;
            _loadingAnim.SetActive(false);
            yield break;
        }
	
        VLBundleSelectStoryDto storyClass = _data.dto;
        UISprite story = transform.FindChild( _storyController.ButtonStoryName ).GetComponent< UISprite >();
        UISprite price = transform.FindChild( _storyController.ButtonPriceName ).GetComponent< UISprite >();
        UISprite info = transform.FindChild( _storyController.ButtonCharaIntroName ).GetComponent< UISprite >();
        UISprite buy = transform.FindChild(_storyController.ImageBuyOkName).GetComponent<UISprite>();
        UISprite bundleprice = transform.FindChild(_storyController.BundleStoryPriceBgName).GetComponent<UISprite>();
        UILabel lableBundleStoryPrice = transform.FindChild(_storyController.lableBundleStoryPriceName).GetComponent<UILabel>();

        bundleprice.enabled = false;
        // The price label is shown only when a stored price exists for the item and the story is
        // not paid; ItemId must parse as an int.
        if(!string.IsNullOrEmpty(VLPurchasePrefs.GetItemPrice(int.Parse(storyClass.ItemId))) && !storyClass.IsPaymentFlag)
        {
            lableBundleStoryPrice.color = _storyController.PriceTextColor;
            lableBundleStoryPrice.gradientTop = _storyController.PriceTextColor;
            lableBundleStoryPrice.gradientBottom = _storyController.PriceTextColor;

            bundleprice.enabled = true;
            lableBundleStoryPrice.text = VLPurchasePrefs.GetItemPrice(int.Parse(storyClass.ItemId));
        }
      
        FadeIn();
        story.atlas = _data.atlas;
        info.atlas = _data.atlas;
        story.spriteName = Path.GetFileNameWithoutExtension( storyClass.StoryImageFileName );
        info.spriteName = Path.GetFileNameWithoutExtension( storyClass.StoryIntroImageFileName );


        UIButton priceBt = price.GetComponent< UIButton >();
        // The price button is enabled and drawn at full alpha only when the story can be bought.
        if( storyClass.IsBuyFlag ) {
            UISprite priceSp = priceBt.transform.GetComponent< UISprite >();
            priceSp.alpha = _storyController.ButtonEnableAlpha;
            priceBt.enabled = true;
        }else {
            UISprite priceSp = priceBt.transform.GetComponent< UISprite >();
            priceSp.alpha = _storyController.ButtonDisableAlpha;
            priceBt.enabled = false;
        }

        // Paid stories get the paid badge from the master atlas; for either payment flag the price
        // button goes through EnableButton with false. Otherwise the badge is cleared.
        if( storyClass.IsPaymentFlag || storyClass.IsPaymentSubFlag ) {
            if(storyClass.IsPaymentFlag)
            {
                buy.atlas = _storyController.atlasMaster;
                buy.spriteName = _storyController.SpriteButtonSelectPaidName;
            }

            price.atlas = _data.atlas;
            price.spriteName = Path.GetFileNameWithoutExtension( storyClass.BuyButtonImageFileName );
            _storyController.EnableButton( price, false );
        }else {
            buy.spriteName = string.Empty;
			price.atlas = _data.atlas;
            price.spriteName = Path.GetFileNameWithoutExtension( storyClass.BuyButtonImageFileName );
        }
        // The fade ends at the price button's own alpha, so a button that can't be bought stays see-through.
        price.GetComponent< TweenAlpha >().to = price.alpha;

		// Lets drags that start on the story or intro image scroll the panel.
		story.gameObject.AddComponent < UIDragScrollView >();
		story.gameObject.GetComponent< UIDragScrollView >().scrollView = _storyController.panelScrollView.GetComponent < UIScrollView >();
		info.gameObject.AddComponent < UIDragScrollView >();
		info.gameObject.GetComponent< UIDragScrollView >().scrollView = _storyController.panelScrollView.GetComponent < UIScrollView >();

        // The normal and hover sprites are set to the loaded names, so button state changes keep
        // showing the same image.
        story.gameObject.GetComponent< UIButton >().normalSprite = story.spriteName;
        story.gameObject.GetComponent< UIButton >().hoverSprite = story.spriteName;
        info.gameObject.GetComponent< UIButton >().normalSprite = info.spriteName;
        info.gameObject.GetComponent< UIButton >().hoverSprite = info.spriteName;
        price.gameObject.GetComponent< UIButton >().normalSprite = price.spriteName;
        price.gameObject.GetComponent< UIButton >().hoverSprite = price.spriteName;
        
		// Keeps later scroll events from reloading an item that is already shown.
		_loadStat = StatusBundleStoryItem.SetAtlas;

        _loadingAnim.SetActive(false);
	}

	public IEnumerator LoadAtlas() {
		// An atlas already held is reused without reading the file again.
		if( _data.atlas != null ) {
			yield break;
		}

		string fileName = Path.GetFileName( _data.assetBundle_url );

		WWW www = new WWW( _data.assetBundle_url );
		yield return www;
		
		if ( www == null ) {
			yield break;
		}
		
		// A response with no bundle and no error ends with no atlas, so SetSprites puts the state
		// back to None.
		if ( null == www.assetBundle && www.error == null ) {
			www.Dispose();
			yield break;
		}

		// A failed download or a file missing from the cache is downloaded again.
		if( www.error != null ) {
			VLDlVersionPrefs.SetVersion( fileName, 0 );
			VLUserPrefs.InitErrorFlag = 1;
			Debug.Log( www.error );
			www.Dispose();
			yield break;
		}

		AssetBundle bundle = www.assetBundle;
		// Of the loaded objects, only GameObjects with a UIAtlas count, and only the first of them
		// is kept.
		Object[] list = bundle.LoadAllAssets();
		List< UIAtlas > atlases = new List< UIAtlas >();
		foreach( Object obj in list ) {
			if( obj is GameObject ) {
				UIAtlas atlas =  ( obj as GameObject ).GetComponent < UIAtlas >();
				if( atlas != null ) {
					atlases.Add( atlas );
				}
			}
		}

		_data.atlas = atlases.ToArray()[ 0 ];

		// False drops the bundle but keeps the loaded objects, so the atlas stays usable until
		// Clear destroys it.
		bundle.Unload( false );
		atlases = null;
		list = null;
		www.Dispose();
		www = null;
		
		_loadStat = StatusBundleStoryItem.LoadedAtlas;
	}
}

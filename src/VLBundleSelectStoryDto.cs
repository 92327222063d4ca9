/*
 * Reads one story's fields from a JSON entry and, from its numeric story type id, builds the file
 * names of its images, asset bundle and atlas. Every stored property is set in the constructor
 * through private setters, while the Is* properties convert the string flags to bool on each read.
 */
using ZalnebexJson;

/// <summary>
/// まとめ売り購入・閲覧・ガチャからの選択各ストーリー
/// </summary>
public class VLBundleSelectStoryDto {
    public VLBundleSelectStoryDto(VLJsonDictionary json) {
        // The same key is read twice: the string form is the dictionary key used by
        // VLBundleSelectDto, and the int form feeds the file name formats below.
        GStoryTypeId = json.getString(VLCgiParams.gstory_type_id);
        GStoryTypeIdInt = json.getInt(VLCgiParams.gstory_type_id);
		ProductNumber = json.getString(VLCgiParams.product_number);
		ItemId = json.getString(VLCgiParams.item_id);
        GenreId = json.getString(VLCgiParams.genre_id);
        BuyFlag = json.getString(VLCgiParams.buy_flag);
        PaymentFlag = json.getString(VLCgiParams.payment_flag);
	    PaymentSubFlag = json.getString(VLCgiParams.payment_sub_flag);
        SortNumber = json.getString(VLCgiParams.sort_number);
		GStoryTypeMinId = json.getString(VLCgiParams.sub_gstory_type_min_id);
        
        // D4 pads the id to at least four digits, so id 12 gives button_bundle_select_0012.png;
        // ids of five or more digits print in full.
        StoryImageFileName = string.Format(StoryImageFormat, GStoryTypeIdInt);
	    StoryIntroImageFileName = string.Format(StoryIntroImageFormat, GStoryTypeIdInt);
	    BuyButtonImageFileName = string.Format(BuyButtonImageFormat, GStoryTypeIdInt);
	    // Given an asset extension X, id 5 gives DlBundleStoryInfo0005.X, and Atlas gets the same
	    // name without the extension.
	    AssetBundle = string.Format(AssetBundleFormat, GStoryTypeIdInt);
	    Atlas = string.Format(AtlasFormat, GStoryTypeIdInt);
		BgBundleDiscripImageFileName = string.Format (BgBundleDiscripImageFormat, GStoryTypeIdInt);

	    // Kept as strings exactly as received; nothing in this class parses the token or the
	    // price.
	    AdjustEventToken = json.getString(VLCgiParams.ad_event_token);
		AdjustEventPrice = json.getString(VLCgiParams.ad_event_price);
    }

    /// <summary>
    /// Not const because it appends the site's asset extension at run time; as an instance field
    /// initializer it is assigned before the constructor body runs, so the format is ready when
    /// AssetBundle is built.
    /// </summary>
    private readonly string AssetBundleFormat = @"DlBundleStoryInfo{0:D4}." + VLSiteData.Site.AssetExtension;
    private const string AtlasFormat = @"DlBundleStoryInfo{0:D4}";
    private const string StoryImageFormat = @"button_bundle_select_{0:D4}.png";
    private const string StoryIntroImageFormat = @"object_bundle_storyinfo_{0:D4}.png";
	private const string BgBundleDiscripImageFormat = @"bg_bundle_discrip_{0:D4}.png";
	private const string BuyButtonImageFormat = "button_bundle_buy_{0:D4}.png";
    /// <summary>
    /// ストーリーID
    /// </summary>
	public string GStoryTypeId {
        get;
        private set;
    }
    
    /// <summary>
    /// Holds the same id as GStoryTypeId parsed as an int, and it is the value passed to every file
    /// name format.
    /// </summary>
    public int GStoryTypeIdInt {
        get;
        private set;
    }
    
	/// <summary>
	/// ジャンルID
	/// </summary>
	public string GenreId {
		get;
		private set;
	}

    /// <summary>
    /// 並び順
    /// </summary>
    public string SortNumber {
        get;
        private set;
    }

	/// <summary>
	/// ストーリー情報AssetBundle
	/// </summary>
    public string AssetBundle {
        get;
        private set;
    }
    
    /// <summary>
    /// ストーリー情報Atlas
    /// </summary>
    public string Atlas {
        get;
        private set;
    }

    /// <summary>
    /// ストーリー画像名
    /// </summary>
    public string StoryImageFileName {
        get;
        private set;
    }

	/// <summary>
	/// ストーリー紹介画像名
	/// </summary>
	public string StoryIntroImageFileName {
		get;
		private set;
	}
	
	/// <summary>
	/// バンドル説明画像のファイル名
	/// </summary>
	public string BgBundleDiscripImageFileName {
		get;
		private set;
	}

	/// <summary>
	/// アイテムID
	/// </summary>
	public string ItemId {
		get;
		private set;
	}

	/// <summary>
	/// 商品ID
	/// </summary>
	public string ProductNumber {
		get;
		private set;
	}

	/// <summary>
	/// ストーリーメイン購入フラグ
	/// </summary>
	public string BuyFlag {
        get;
        private set;
    }

	/// <summary>
	/// 購入済みフラグ
	/// 
	/// <para>0:未購入 1:購入済み</para>
	/// </summary>
    public bool IsBuyFlag {
        // Derived on every read from BuyFlag, so it has no stored value of its own and follows
        // whatever string the constructor kept.
        get { return VLStringUtil.ToBool(BuyFlag); }
    }
    
    /// <summary>
    /// 閲覧フラグ
    /// 
    /// <para>0:未閲覧 1:閲覧可</para>
    /// </summary>
    public string PaymentFlag {
        get;
        private set;
    }
    
    /// <summary>
    /// 閲覧フラグ
    /// 
    /// <para>0:未閲覧 1:閲覧可</para>
    /// </summary>
    public bool IsPaymentFlag {
        // Same conversion as IsBuyFlag, applied to PaymentFlag.
        get { return VLStringUtil.ToBool(PaymentFlag); }
    }

	/// <summary>
	/// ストーリーサブ購入フラグ
	/// </summary>
    public string PaymentSubFlag {
        get;
        private set;
    }
    
	/// <summary>
	/// サブ購入済みフラグ
	/// 
	/// <para>0:未購入 1:購入済み</para>
	/// </summary>
    public bool IsPaymentSubFlag {
        // Same conversion, applied to PaymentSubFlag.
        get { return VLStringUtil.ToBool(PaymentSubFlag); }
    }
    
	/// <summary>
	/// サブストーリーID最小値
	/// </summary>
    public string GStoryTypeMinId {
        get;
        private set;
    }
    
    /// <summary>
    /// 購入ボタンの画像名
    /// </summary>
    public string BuyButtonImageFileName {
        get;
        private set;
    }

    /// <summary>
    /// AdjustのイベントToken
    /// </summary>
    public string AdjustEventToken {
        get;
        private set;
    }
	
    /// <summary>
    /// Adjustの購入ボタン押した時点の価格
    /// この値はAdjustに送るための値
    /// </summary>
    public string AdjustEventPrice {
        get;
        private set;
    }
}

/*
 * Supplies fixed English-language settings for one site as constant getters on a VLSiteData
 * subclass. These cover the domain, menu music, store link, season id, text colours, layout
 * positions and feature flags. Members marked override replace base values and are reached through
 * a VLSiteData reference; the others are declared here, so callers reach them only through this
 * type.
 */
using UnityEngine;

public class VLIkemenreEn : VLSiteData
{
    protected override string SiteDomain
    {
        get
        {
            return "ikemenre";
        }
    }

    public override IVLLanguage Language
    {
        get
        {
            return VLLanguage.English;
        }
    }

    public override string MenuBgm
    {
        get
        {
            return "bgm01.mp3";
        }
    }

    public string ContentsId
    {
        get
        {
            return "164";
        }
    }

    public override string StoreURL
    {
        get
        {
            // Appends the inherited Package value to the Play Store details URL, so the link
            // follows whatever Package returns.
            return "https://play.google.com/store/apps/details?id=" + Package;
        }
    }

    public override string ExtraSeasonId
    {
        get
        {
            return "6";
        }
    }

    public int InitBgChangeTime
    {
        get
        {
            return 4;
        }
    }

    public int HomeAnimPlayTime
    {
        get
        {
            return 0;
        }
    }

    public override Color StoryTextColor
    {
        get
        {
            return new Color(255f, 255f, 255f, 1f);
        }
    }

    public Color SelectorTextColor
    {
        get
        {
            // Unity colour components run from 0 to 1; 0.14901961 is 38/255, a dark grey, the same
            // value NameTextColor returns.
            return new Color(0.14901961f, 0.14901961f, 0.14901961f, 1f);
        }
    }

    public Color HistoryTextColor
    {
        get
        {
            // The components equal 72/255, 65/255 and 70/255, a dark grey with a slight warm tint.
            return new Color(0.28235295f, 0.25490198f, 0.27450982f, 1f);
        }
    }

    public Color NameTextColor
    {
        get
        {
            return new Color(0.14901961f, 0.14901961f, 0.14901961f, 1f);
        }
    }

    public Color NextStoryTextColor
    {
        get
        {
            return new Color(1f, 1f, 1f, 1f);
        }
    }

    public Vector3 StartVersionPos
    {
        get
        {
            // Same position as StartButtonPos, so the version text and the start button share one
            // anchor point.
            return new Vector3(-190f, -185f, 0f);
        }
    }

    public Color VersionTextColor
    {
        get
        {
            // Each component is 1/255, so the version text is almost black.
            return new Color(0.003921569f, 0.003921569f, 0.003921569f, 1f);
        }
    }

    public Vector3 StartButtonPos
    {
        get
        {
            // Matches StartVersionPos; changing one without the other separates the two elements.
            return new Vector3(-190f, -185f, 0f);
        }
    }

    public bool LoadingCharaExist
    {
        get
        {
            return true;
        }
    }

    public Color LoadingProgressFontColor
    {
        get
        {
            return new Color(1f, 1f, 1f, 1f);
        }
    }

    public int TopDownloadBimgSwichCount
    {
        get
        {
            return 2;
        }
    }

    public bool isLoadingChangeIcon
    {
        get
        {
            return false;
        }
    }

    public Color SeasonSelectBgColor
    {
        get
        {
            return new Color(255f, 255f, 255f, 0.7f);
        }
    }

    public bool ConfirmationToCheck
    {
        get
        {
            return false;
        }
    }

    public string UnitsPoint
    {
        get
        {
            return "pt";
        }
    }

    public bool isCheckSupportModelsFlag
    {
        get
        {
            return true;
        }
    }

    public bool isQualityReviewFlag
    {
        get
        {
            return true;
        }
    }

    public override Color PriceTextColor
    {
        get
        {
            return new Color(0f, 0f, 0f, 1f);
        }
    }
}

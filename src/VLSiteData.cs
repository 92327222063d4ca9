using UnityEngine;

/// <summary>
/// The settings of the site the app is built for; Site is the one in use.
/// </summary>
public abstract class VLSiteData
{
	public static readonly VLSiteData Site = new VLIkemenreEn();

	protected abstract string SiteDomain { get; }
	public abstract IVLLanguage Language { get; }
	public abstract string MenuBgm { get; }
	public abstract string StoreURL { get; }
	public abstract string ExtraSeasonId { get; }
	public abstract Color PriceTextColor { get; }
	public abstract Color StoryTextColor { get; }

	/// <summary>
	/// Extension of the downloaded asset bundle files.
	/// </summary>
	public string AssetExtension
	{
		get { return "unity3d"; }
	}

	public string RemarketingDomain
	{
		get { return SiteDomain; }
	}

	/// <summary>
	/// The app's package name.
	/// </summary>
	public string Package
	{
		get { return "com.example." + SiteDomain; }
	}
}

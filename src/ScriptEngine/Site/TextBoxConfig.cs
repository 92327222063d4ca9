using UnityEngine;

namespace ScriptEngine.Site
{
	/// <summary>
	/// The text box's settings for the site in use.
	/// </summary>
	public class TextBoxConfig
	{
		public static readonly TextBoxConfig Instance = new TextBoxConfig();

		public Color TextColor
		{
			get { return VLSiteData.Site.StoryTextColor; }
		}
	}
}

namespace ScriptEngine
{
	/// <summary>
	/// One text of the story.
	/// </summary>
	public class ArticleText
	{
		public string Message { get; set; }
		public FontSize FontSize { get; set; }
		// Whether the box shakes while the text shows.
		public bool IsVibrate { get; set; }
	}

	public enum FontSize
	{
		DEFAULT,
		BIG,
	}
}

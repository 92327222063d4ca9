using System.Collections.Generic;

namespace ScriptEngine
{
	/// <summary>
	/// Readies the story: once its articles are handed to the handler, the dialog starts it.
	/// </summary>
	public class ReadyStory
	{
		static readonly ReadyStory _Instance = new ReadyStory();

		public bool IsStart { get; private set; }

		public static ReadyStory Singleton()
		{
			return _Instance;
		}

		public void Ready(IList<ArticleText> articles)
		{
			NStoryHandler.Instance = new NStoryHandler(articles);
			IsStart = true;
		}
	}
}

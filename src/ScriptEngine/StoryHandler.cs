using System.Collections.Generic;

namespace ScriptEngine
{
	/// <summary>
	/// Hands the story's articles to the dialog in order.
	/// </summary>
	public class StoryHandler
	{
		readonly IList<ArticleText> _Articles;
		int _Next;
		bool _IsEnd;

		public bool IsWaitInputDebug;

		public StoryHandler(IList<ArticleText> articles)
		{
			_Articles = articles;
		}

		/// <summary>
		/// Shows the next article once the dialog is neither typing nor waiting for a tap; after the
		/// last one it hides the dialog, once.
		/// </summary>
		public void Execute()
		{
			NTextDialog dialog = NTextDialog.Singleton();
			if (_IsEnd || dialog.IsTyping || dialog.IsWaitingTap)
			{
				return;
			}
			if (_Next < _Articles.Count)
			{
				dialog.Show(_Articles[_Next++]);
			}
			else
			{
				_IsEnd = true;
				dialog.Show(null);
			}
		}
	}

	public class NStoryHandler : StoryHandler
	{
		public static NStoryHandler Instance { get; internal set; }

		public NStoryHandler(IList<ArticleText> articles) : base(articles)
		{
		}
	}
}

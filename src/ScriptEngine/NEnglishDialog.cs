/*
 * Streams an English dialog message across a fixed set of UILabel lines and wraps it by measured
 * word width. Show rewrites the color markup and hands the message to the base class, which calls
 * SetCharacters with a growing count. SetCharacters fills the current label from _CatStreamCount
 * up to that count. When the next word would overflow, it moves to the next label and reinserts
 * the remembered color tag. Clear resets this shared state before each message, and Start drives
 * the story handler once every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ScriptEngine.Site;

namespace ScriptEngine
{
	public class NEnglishDialog : NTextDialog
	{
		const String WORD_SPACE = " ";
		const String WORD_BBCODE_LEFT = "[";
		const String WORD_BBCODE_RIGHT = "]";
		const int LINE_BREAK_WIDTH = 908;

		const int STEP_MAX = 60;

		#region Unity components.
		[SerializeField]
		UILabel _WidthCheckLable;
		[SerializeField]
		UILabel[] _DialogLine;
		/// <summary>
		/// Index into _DialogLine of the label being filled; _CatStreamCount is the index in
		/// _FullText where that label's text begins.
		/// </summary>
		int _NowLineNum;
		int _CatStreamCount;
		bool _ChangeLine;
		[SerializeField]
		Transform _LineRoot;
		#endregion

		/// <summary>
		/// Last opening color tag seen, reinserted after each line break so the color carries onto
		/// the new label.
		/// </summary>
		String _BbCodeColor = string.Empty;

		Vector3 _PositionLineRootOrigin;

		/// <summary>
		/// Returns zero and ignores writes when _LineRoot is not assigned.
		/// </summary>
		Vector3 _PositionLineRoot
		{
			get {
				if(null != _LineRoot) {
					return _LineRoot.localPosition;
				} else {
					return Vector3.zero;
				}
			}
			set {
				if(null != _LineRoot) {
					_LineRoot.localPosition = value;
				}
			}
		}

		protected void Start()
		{
			_PositionDialogOrigin = _PositionDialog;
			// Captured here so VibratingDialog can return the lines to their resting place.
			_PositionLineRootOrigin = _LineRoot.localPosition;
			NTextDialog.Singleton();
			Initialize();
			StartCoroutine(WaitingStart());
		}

		protected virtual IEnumerator WaitingStart()
		{
			// After the story is ready, the handler executes once per frame except while it waits
			// for debug input.
			while(!ReadyStory.Singleton().IsStart)
			{
				yield return 0;
			}

			IsStart = true;
			StoryHandler handler = NStoryHandler.Instance;
			while(true)
			{
				while(handler.IsWaitInputDebug)
				{
					yield return 0;
				}
				handler.Execute();

				yield return 0;
			}
		}

		protected override void Initialize()
		{
			LabelName.bitmapFont = Font;
			LabelName.fontSize = 34;
		}

		public override void Clear()
		{
			ReadyDialog.Singleton().Hide();

			for(int i=0; i<_DialogLine.Length; i++)
			{
				_DialogLine[i].text = string.Empty;
				_DialogLine[i].color = ScriptEngine.Site.TextBoxConfig.Instance.TextColor;
			}
			_FullText = string.Empty;
			_StreamCount = 0f;
			_NowLineNum = 0;
			_CatStreamCount = 0;
			_BbCodeColor = string.Empty;
			_ChangeLine = false;
			isFullTextShown = false;
		}

		public override void Show(ArticleText t)
		{
			Clear();
			if(null == t)
			{
				HideSoon();
				return;
			}

			string message = t.Message;
			// For example, "[COLOR #FF0000]hi[/COLOR]" becomes "[FF0000]hi[-]".
			message = message.Replace("[COLOR #", "[");
			message = message.Replace("[/COLOR", "[-");

			t.Message = message;

			base.Show(t);
		}
		bool isFullTextShown;

		protected override void SetCharacters(float count)
		{
			int index = (int)count;
			int myLength = 0;
			foreach(UILabel item in _DialogLine)
			{
				myLength += item.text.Length;
			}
			// Nothing is done if the count has not passed the characters already shown, falls
			// before the current line start, or the whole text is already out.
			if(index <= myLength || index < _CatStreamCount || isFullTextShown)
			{
				return;
			}
			if(index >= _FullText.Length)
			{
				// Replays each skipped index so line-break decisions still happen before the
				// remainder is placed on the current label.
				for(int i = myLength + 1; i < index; i++)
				{
					SetCharacters(i);
				}
				_DialogLine[_NowLineNum].text = _FullText.Substring(_CatStreamCount);
				isFullTextShown = true; // 全文表示されました
				return;
			}

			if(1 != index)
			{
				_DialogLine[_NowLineNum].text = _FullText.Substring(_CatStreamCount, index - _CatStreamCount);
			}
			else
			{
				Char beforeChara = _FullText[0];
				if(beforeChara.ToString() == WORD_BBCODE_LEFT)
				{
					// A message that opens with a tag records it and moves the stream count past
					// it.
					NextBbCodeRightCheck(0);
				}
				else
				{
					_DialogLine[_NowLineNum].text = _FullText.Substring(_CatStreamCount, index - _CatStreamCount);
				}
			}

			// Measures the upcoming word: after a space, the text up to the next space or the end,
			// plus the space itself.
			Char chara = _FullText[index];
			string str = chara.ToString();
			bool isAddSpaceToFront = false;
			if(str == WORD_SPACE)//空白ならスペースの先を探す
			{
				for(int i  = index + 1; i < _FullText.Length; i++)
				{
					if(_FullText[i].ToString() == WORD_SPACE)//スペースを発見したらそこまでの文字列を記憶
					{
						str = _FullText.Substring(index + 1, i - (index + 1));
						break;
					}
					else if(i == _FullText.Length - 1)//最後で発見できなかったら
					{
						str = _FullText.Substring(index + 1);
						break;
					}
				}
				isAddSpaceToFront = true;//先に空白の分の文字幅を取っておくために
			}

			if(str == WORD_BBCODE_LEFT)
			{
				NextBbCodeRightCheck(index);
			}
			_WidthCheckLable.text = str;
			if(isAddSpaceToFront)
			{
				_WidthCheckLable.text = WORD_SPACE + _WidthCheckLable.text;
			}
			// The last label never breaks, so overflow stays on it.
			if(_DialogLine[_NowLineNum].width + _WidthCheckLable.width > LINE_BREAK_WIDTH && _NowLineNum < _DialogLine.Length - 1)
			{
				_NowLineNum++;
				_CatStreamCount = index;
				// When the break falls on a space, the start moves one further so the new line
				// does not begin with it.
				_FullText = _FullText.Insert(_CatStreamCount + 1,_BbCodeColor);//色を入れる
				if(isAddSpaceToFront)
				{
					_CatStreamCount++;//空白の分を一文字分足す
				}
			}
		}

		/// <summary>
		/// Stores the tag from startLength through the next ']' and sets _StreamCount just past it.
		/// For example, "[FF0000]" at index 0 gives _StreamCount 8. With no ']', the previous tag
		/// is kept.
		/// </summary>
		private void NextBbCodeRightCheck(int startLength)
		{
			for(int j = startLength + 1; j < _FullText.Length; j++)
			{
				if(_FullText[j].ToString() == WORD_BBCODE_RIGHT)
				{
					_BbCodeColor = _FullText.Substring(startLength,j + 1 - startLength);//色を記憶しとく
					break;
				}
				else if(j == _FullText.Length - 1)
				{
					break;
				}
			}
			_StreamCount = _BbCodeColor.Length + startLength;

		}
		protected override IEnumerator VibratingDialog()
		{
			float width = DisplayManager.Singleton().BackgroundRect.width;

			for(int i=0; i<=STEP_MAX; i++)
			{
				float theta = (float)i / STEP_MAX;
				float delta; // 移動量
				// Four sine cycles at 5% of the background width, damped by 1 − theta², so the
				// offset is zero at the last step.
				delta = width * 0.05f * Mathf.Sin(theta * Mathf.PI * 2.0F * 4.0F) * (1.0F - (theta * theta));
				_PositionLineRoot = _PositionLineRootOrigin + new Vector3(delta, 0f, 0f);

				yield return 0;
			}
			_PositionLineRoot = _PositionLineRootOrigin;
		}

		protected override void EnableBigText(FontSize size)
		{
			if(CurrentFontSize == size)
			{
				return;
			}

			if(FontSize.DEFAULT == size)
			{
				for(int i = 0; i < _DialogLine.Length; i++)
				{
					_DialogLine[i].fontSize = 34;
					_DialogLine[i].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					// Lines stack 24 units apart from -35; big text uses 28. The width label gets
					// the same size so measurements match.
					_DialogLine[i].transform.localPosition = new Vector3(_DialogLine[i].transform.localPosition.x,-35f + -24f * i,_DialogLine[i].transform.localPosition.z);
				}
				_WidthCheckLable.fontSize = 34;
			}
			else if(FontSize.BIG == size)
			{
				for(int i = 0;i < _DialogLine.Length; i++)
				{
					_DialogLine[i].fontSize = 54;
					_DialogLine[i].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					_DialogLine[i].transform.localPosition = new Vector3(_DialogLine[i].transform.localPosition.x,-35f + -28f * i,_DialogLine[i].transform.localPosition.z);
				}
				_WidthCheckLable.fontSize = 54;
			}

			CurrentFontSize = size;
		}
	}
}

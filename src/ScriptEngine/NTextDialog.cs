using UnityEngine;
using System.Collections;

namespace ScriptEngine
{
	/// <summary>
	/// The story's text box: types a text out, then shows the ready marker and waits for a tap. The
	/// subclass lays the characters out.
	/// </summary>
	public abstract class NTextDialog : MonoBehaviour
	{
		// Characters typed a second.
		const float STREAM_SPEED = 40f;

		static NTextDialog _Instance;

		public UILabel LabelName;
		public UIFont Font;

		protected string _FullText = string.Empty;
		protected float _StreamCount;
		protected FontSize CurrentFontSize;
		protected Vector3 _PositionDialogOrigin;
		public bool IsStart;

		public bool IsTyping { get; private set; }
		public bool IsWaitingTap { get; private set; }

		protected Vector3 _PositionDialog
		{
			get { return transform.localPosition; }
		}

		public static NTextDialog Singleton()
		{
			return _Instance;
		}

		protected void Awake()
		{
			_Instance = this;
		}

		protected abstract void Initialize();
		public abstract void Clear();
		protected abstract void SetCharacters(float count);
		protected abstract IEnumerator VibratingDialog();
		protected abstract void EnableBigText(FontSize size);

		public virtual void Show(ArticleText t)
		{
			_FullText = t.Message;
			EnableBigText(t.FontSize);
			if (t.IsVibrate)
			{
				StartCoroutine(VibratingDialog());
			}
			IsTyping = true;
		}

		protected void HideSoon()
		{
			IsTyping = false;
			IsWaitingTap = false;
			gameObject.SetActive(false);
		}

		protected void Update()
		{
			if (!IsTyping)
			{
				return;
			}
			_StreamCount += STREAM_SPEED * Time.deltaTime;
			SetCharacters(_StreamCount);
			if (_StreamCount >= _FullText.Length)
			{
				ShowFullText();
			}
		}

		void ShowFullText()
		{
			SetCharacters(_StreamCount);
			IsTyping = false;
			IsWaitingTap = true;
			ReadyDialog.Singleton().Show();
		}

		// NGUI's tap: while typing it shows the whole text, after that it lets the story go on.
		void OnClick()
		{
			if (IsTyping)
			{
				_StreamCount = _FullText.Length;
				ShowFullText();
			}
			else if (IsWaitingTap)
			{
				IsWaitingTap = false;
				ReadyDialog.Singleton().Hide();
			}
		}
	}
}

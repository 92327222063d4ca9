using UnityEngine;

namespace ScriptEngine
{
	/// <summary>
	/// The marker that asks for a tap to go on.
	/// </summary>
	public class ReadyDialog : MonoBehaviour
	{
		static ReadyDialog _Instance;

		public static ReadyDialog Singleton()
		{
			return _Instance;
		}

		void Awake()
		{
			_Instance = this;
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

namespace ScriptEngine
{
	public class DisplayManager
	{
		static readonly DisplayManager _Instance = new DisplayManager();

		public static DisplayManager Singleton()
		{
			return _Instance;
		}

		/// <summary>
		/// The background covers the screen.
		/// </summary>
		public Rect BackgroundRect
		{
			get { return new Rect(0f, 0f, Screen.width, Screen.height); }
		}
	}
}

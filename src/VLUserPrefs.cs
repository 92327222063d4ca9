using UnityEngine;

public class VLUserPrefs
{
	/// <summary>
	/// 1 when the initial download failed.
	/// </summary>
	public static int InitErrorFlag
	{
		set { PlayerPrefs.SetInt("InitErrorFlag", value); }
	}
}

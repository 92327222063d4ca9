using UnityEngine;

public class VLDeviceSetting
{
	/// <summary>
	/// Where the downloaded bundle files lie.
	/// </summary>
	public static string ContentsCacheFolder
	{
		get { return Application.persistentDataPath + "/contents"; }
	}
}

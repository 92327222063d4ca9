using UnityEngine;

/// <summary>
/// The version of each downloaded file; 0 has it downloaded again.
/// </summary>
public class VLDlVersionPrefs
{
	const string VersionKey = "DlVersion_";

	public static void SetVersion(string file, int version)
	{
		PlayerPrefs.SetInt(VersionKey + file, version);
	}
}

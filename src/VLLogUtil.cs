using UnityEngine;

public class VLLogUtil
{
	public static void Log(params string[] messages)
	{
		Debug.Log(string.Concat(messages));
	}
}

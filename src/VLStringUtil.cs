public class VLStringUtil
{
	/// <summary>
	/// The server's flags: "1" is true, anything else false.
	/// </summary>
	public static bool ToBool(string value)
	{
		return value == "1";
	}
}

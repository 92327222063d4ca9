// Stand-in for MiniJSON: serializes through Newtonsoft.Json.
using Newtonsoft.Json;

namespace Util
{
	public static class MiniJson
	{
		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }
	}
}

using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ZalnebexJson
{
	/// <summary>
	/// A JSON object read from the server's text.
	/// </summary>
	public class VLJsonDictionary
	{
		readonly JObject _json;

		public VLJsonDictionary(string json) : this(JObject.Parse(json))
		{
		}

		VLJsonDictionary(JObject json)
		{
			_json = json;
		}

		public ICollection<string> Keys
		{
			get { return ((IDictionary<string, JToken>)_json).Keys; }
		}

		/// <summary>
		/// The object under key.
		/// </summary>
		public VLJsonDictionary getJson(string key)
		{
			return new VLJsonDictionary((JObject)_json[key]);
		}

		/// <summary>
		/// The value under key as text; null when the key is missing.
		/// </summary>
		public string getString(string key)
		{
			return (string)_json[key];
		}

		public int getInt(string key)
		{
			return (int)_json[key];
		}
	}
}

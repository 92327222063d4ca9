using UnityEngine;

/// <summary>
/// The bridge to the Android plugin: each instance hands JSON to one static method of the plugin's class.
/// </summary>
public class VLAndroidPlugin
{
	const string PluginClass = "com.example.plugin.VLPlugin";

	public static readonly VLAndroidPlugin Price = new VLAndroidPlugin("getItemPrice");
	public static readonly VLAndroidPlugin Remarketing = new VLAndroidPlugin("sendRemarketingTag");

	readonly string _method;

	VLAndroidPlugin(string method)
	{
		_method = method;
	}

	public void Call(string json)
	{
		new AndroidJavaClass(PluginClass).CallStatic(_method, json);
	}
}

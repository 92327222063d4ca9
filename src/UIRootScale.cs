using UnityEngine;

/// <summary>
/// The design size of the UI root.
/// </summary>
public class UIRootScale : MonoBehaviour {
	public int manualWidth;
	public int manualHeight;
}

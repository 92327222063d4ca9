public enum StatusBundleStoryItem {
	None,
	LoadAtlas,
	LoadedAtlas,
	SetAtlas,
}

/// <summary>
/// What a bundle store item shows: its story, where its atlas lies and the atlas once loaded.
/// </summary>
public struct StructBundleStoryItemData {
	public string assetBundle_url;
	public VLBundleSelectStoryDto dto;
	public int index;
	public bool displayOrder;
	public UIAtlas atlas;
}

/*
 * Turns a JSON reply into per-story bundle entries: each child of the story object becomes a
 * VLBundleSelectStoryDto, kept both in a list and in a dictionary keyed by its story type id, and
 * getStoryDto looks entries up in that dictionary.
 */
using System.Collections.Generic;
using ZalnebexJson;

/// <summary>
/// まとめ売り購入・閲覧・ガチャからの選択TOP
/// </summary>
public class VLBundleSelectDto {
    public VLBundleSelectDto(VLJsonDictionary json) {
        var storyList = new List<VLBundleSelectStoryDto>();
        var storyBundleDic = new Dictionary<string, VLBundleSelectStoryDto>();
        var gStoryBundleDic = new Dictionary<string, VLBundleSelectStoryDto>();
        var storyJson = json.getJson(VLCgiParams.story);
        // Stories sharing one GStoryTypeId all stay in the list, but the dictionary keeps only the
        // last one enumerated.
        foreach (string key in storyJson.Keys) {
			var story = new VLBundleSelectStoryDto(storyJson.getJson(key));
            storyList.Add(story);
			gStoryBundleDic[story.GStoryTypeId] = story;
        }

        GStoryBundleList = storyList;
        StoryBundleDic = storyBundleDic;
		GStoryBundleDic = gStoryBundleDic;

		DownloadBundleStoryFileLastUpdate = json.getString(VLCgiParams.download_file_bundle_last_update);
    }

	public IList<VLBundleSelectStoryDto> GStoryBundleList { get; private set; }
    private Dictionary<string, VLBundleSelectStoryDto> StoryBundleDic { get; set; }
	public Dictionary<string, VLBundleSelectStoryDto> GStoryBundleDic { get; set; }

	/// <summary>
	/// ストーリーバンドルファイルの最終更新時間（Unix timestamp) 
	/// </summary>
	public string DownloadBundleStoryFileLastUpdate {
		get;
		private set;
	}

	/// <summary>
	/// ストーリー情報を返す
	/// </summary>
	/// <param name="gStoryTypeId"></param>
	/// <returns></returns>
	public VLBundleSelectStoryDto getStoryDto(string gStoryTypeId) {
		// Returns null when the id is not a key; a null id makes TryGetValue throw.
		VLBundleSelectStoryDto story = null;
		GStoryBundleDic.TryGetValue(gStoryTypeId, out story);

        return story;
    }

	private const string Hyphen = "-";
    private string getCharaGenreKey(string charaId, string genreId) {
        // For example, chara 3 and genre 7 give "3-7".
        return charaId + Hyphen + genreId;
    }
}

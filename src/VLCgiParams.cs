/// <summary>
/// The server's field names.
/// </summary>
public class VLCgiParams
{
	public const string story = "story";
	public const string download_file_bundle_last_update = "download_file_bundle_last_update";
	public const string gstory_type_id = "gstory_type_id";
	public const string product_number = "product_number";
	public const string item_id = "item_id";
	public const string genre_id = "genre_id";
	public const string buy_flag = "buy_flag";
	public const string payment_flag = "payment_flag";
	public const string payment_sub_flag = "payment_sub_flag";
	public const string sort_number = "sort_number";
	public const string sub_gstory_type_min_id = "sub_gstory_type_min_id";
	public const string ad_event_token = "ad_event_token";
	public const string ad_event_price = "ad_event_price";
}

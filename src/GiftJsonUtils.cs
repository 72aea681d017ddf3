/// <summary>
/// Hashtable key names shared by both gift objects' conversion code.
/// </summary>
internal static class GiftJsonUtils {
	public static readonly string KEY_ID = "giftID";
	public static readonly string KEY_Picture = "picture";
	public static readonly string KEY_Name = "name";
}

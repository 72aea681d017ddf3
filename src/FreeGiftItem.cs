/// <summary>
/// Plain data holder for one gift's id, display name and picture.
/// </summary>
public class FreeGiftItem
{
	public int giftID;
	public string name;
	public string Picture;
}

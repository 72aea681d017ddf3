/// <summary>
/// Lists the three things a camera can target, Avatar being zero.
/// </summary>
public enum CamTarget
{
	Avatar,
	Box,
	StoreWindow
}

/// <summary>
/// Names two player actions numbered from one, so KillMonster equals 2.
/// </summary>
public enum ActionType
{
	EatItem = 1,
	KillMonster
}

/// <summary>
/// Read-only role stats: score, spurt, fly and magnet buffs, attack, defense, Hp, level and
/// level-up cost.
/// </summary>
public interface IRoleAbility
{
	int scoreBuff
	{
		get;
	}

	float spurtBuff
	{
		get;
	}

	float flyBuff
	{
		get;
	}

	float magnetBuff
	{
		get;
	}

	int attack
	{
		get;
	}

	int defense
	{
		get;
	}

	int Hp
	{
		get;
	}

	int levelUpCost
	{
		get;
	}

	int lev
	{
		get;
	}
}

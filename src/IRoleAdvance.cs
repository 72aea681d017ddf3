/// <summary>
/// Role advancement state with cost, material count, max-level check, property bonus and a level-up
/// call.
/// </summary>
public interface IRoleAdvance
{
	int advanceLev
	{
		get;
	}

	int advanceCost
	{
		get;
	}

	int costMatNum
	{
		get;
	}

	bool isMaxAdvcanceLev
	{
		get;
	}

	int propertyExt
	{
		get;
	}

	void AdvanceLevUp();
}

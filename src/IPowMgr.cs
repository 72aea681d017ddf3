/// <summary>
/// Power manager contract: read current and total power, check sufficiency, spend, add, reset,
/// fill, and advance via update.
/// </summary>
public interface IPowMgr
{
	int curPow
	{
		get;
	}

	int allPow
	{
		get;
	}

	int leftTime
	{
		get;
	}

	bool isFullPow
	{
		get;
	}

	bool hasEnoughPow(int pow);

	void update();

	void expendPow(int pow);

	void addPow(int pow);

	void resetPow();

	void setPowFull();
}

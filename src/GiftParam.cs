/// <summary>
/// Exposes a read-only index and quantity pair for a gift parameter.
/// </summary>
public interface GiftParam
{
	int index
	{
		get;
	}

	int num
	{
		get;
	}
}

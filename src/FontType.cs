
/// <summary>
/// Lists font choices; None is zero, the default of an unset value.
/// </summary>
public enum FontType
{
	None,
	Font44_n,
	f2,
	f3,
	f4,
	f5
}

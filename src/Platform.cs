/// <summary>
/// Lists social platforms numbered from zero in declaration order, SINA first.
/// </summary>
public enum Platform
{
	SINA,
	WEIXIN,
	WEIXIN_CIRCLE,
	QQ,
	QZONE,
	FACEBOOK,
	TWITTER
}

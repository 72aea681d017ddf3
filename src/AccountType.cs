/// <summary>
/// Enumerates account kinds; TYPE1 jumps to 11, so TYPE10 equals 20.
/// </summary>
public enum AccountType
{
	ANONYMOUS = 0,
	REGISTERED,
	SINA_WEIBO,
	QQ,
	QQ_WEIBO,
	ND91,
	TYPE1 = 11,
	TYPE2,
	TYPE3,
	TYPE4,
	TYPE5,
	TYPE6,
	TYPE7,
	TYPE8,
	TYPE9,
	TYPE10
}

/// <summary>
/// Receives health updates as a float, plus die and destroy notifications.
/// </summary>
public interface IDrawHP
{
	void onUpdateHp(float hp);

	void onDie();

	void onDestroy();
}

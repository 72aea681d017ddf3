using UnityEngine;

/// <summary>
/// Mountable UI part that can be shown and hidden and exposes its GameObject.
/// </summary>
public interface IUIMount
{
	void Show();

	void Hide();

	GameObject getGameObject
	{
		get;
	}
}

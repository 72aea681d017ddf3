using UnityEngine;

/// <summary>
/// Same shape as IUIMount: show, hide, and expose the window's GameObject.
/// </summary>
public interface IUIWindow
{
	void Show();

	void Hide();

	GameObject getGameObject
	{
		get;
	}
}

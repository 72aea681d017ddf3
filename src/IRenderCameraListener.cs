/*
 * Receives drag deltas, clicks and press changes forwarded from a render camera.
 */
using UnityEngine;

public interface IRenderCameralistener
{
	void handleOnDrag(Vector2 delta);

	void handleOnClick();

	void handleOnPress(bool press);
}

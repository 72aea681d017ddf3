/*
 * Receives drag deltas, click positions and press state changes from input handling.
 */
using UnityEngine;

public interface IDealInput
{
	void DealOnDrag(Vector2 delta);

	void DealOnClick(Vector2 pos);

	void DealOnPress(bool b);
}

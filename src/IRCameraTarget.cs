/*
 * Supplies three world positions for a camera: camera position, look-at point and target.
 */
using UnityEngine;

public interface IRCameraTarget
{
	Vector3 cameraPos
	{
		get;
	}

	Vector3 lookAtPos
	{
		get;
	}

	Vector3 targetPos
	{
		get;
	}
}

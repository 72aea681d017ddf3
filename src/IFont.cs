/*
 * Read-only font style: size, color, NGUI label effect with its color, x and y values, and a name.
 */
using UnityEngine;

public interface IFont
{
	int size
	{
		get;
	}

	Color color
	{
		get;
	}

	UILabel.Effect effect
	{
		get;
	}

	float x
	{
		get;
	}

	float y
	{
		get;
	}

	Color effectColor
	{
		get;
	}

	string name
	{
		get;
	}
}

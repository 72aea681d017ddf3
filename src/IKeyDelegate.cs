/*
 * Binds a keyboard key to a description and an Action to run.
 */
using System;
using UnityEngine;

public interface IKeyDelegate
{
	KeyCode keyCode
	{
		get;
	}

	string desc
	{
		get;
	}

	Action del
	{
		get;
	}
}

/*
 * Obsolete UI contract pairing settable show, hide, create and destroy callbacks with matching
 * methods, plus Show and a transform reset under a given parent.
 */
using System;
using UnityEngine;

[Obsolete("use IUIMount instead")]
public interface IUI
{
	Action onShow
	{
		get;
		set;
	}

	Action onHide
	{
		get;
		set;
	}

	Action onCreate
	{
		get;
		set;
	}

	Action onDestroy
	{
		get;
		set;
	}

	void OnShow();

	void OnHide();

	void OnCreate();

	void OnDest();

	void Show();

	void ResetTransform(Transform junct);
}

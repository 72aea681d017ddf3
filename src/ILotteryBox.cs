/*
 * Lottery box data: purchase index, id, price, normal and free images, description, sample item
 * ids, and Spend returning success.
 */
using UnityEngine;

public interface ILotteryBox
{
	int purchaseIndex
	{
		get;
	}

	int id
	{
		get;
	}

	BasePrice price
	{
		get;
	}

	string imgNormal
	{
		get;
	}

	string imgFree
	{
		get;
	}

	string desc
	{
		get;
	}

	int[] demoItems
	{
		get;
	}

	bool Spend();
}

/*
 * Energy store exposing current and full amounts, a remaining TimeSpan, and spend, add and fill
 * operations; spending returns a bool.
 */
using System;
using UnityEngine;

public interface IEnergy
{
	int curEnergy
	{
		get;
	}

	int fullEnergy
	{
		get;
	}

	bool isEnergyFull
	{
		get;
	}

	TimeSpan leftTime
	{
		get;
	}

	bool expendEnergy(int pow);

	void addEnergy(int pow);

	void setEnergyFull();
}

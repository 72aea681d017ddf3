/*
 * Read-only role description: picture, model and role names, type, price, index, description, and
 * indices into ability and advance data.
 */
using System;

public interface IRoleInfo
{
	string picName
	{
		get;
	}

	Role.Type roleType
	{
		get;
	}

	string modelName
	{
		get;
	}

	string roleName
	{
		get;
	}

	int price
	{
		get;
	}

	int roleIndex
	{
		get;
	}

	string desc
	{
		get;
	}

	int abilityIndex
	{
		get;
	}

	int advanceIndex
	{
		get;
	}
}

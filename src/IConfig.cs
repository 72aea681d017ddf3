/*
 * Contract for objects that rebuild their data from rows of string cells.
 */
using System.Collections.Generic;

public interface IConfig
{
	void resetData(List<List<string>> data);
}

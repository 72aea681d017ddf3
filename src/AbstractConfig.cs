using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A config table: resetData takes the table's rows, then builds the lookups.
/// </summary>
public abstract class AbstractConfig : ScriptableObject, IConfig
{
    public abstract void reset(List<List<string>> data);

    protected abstract void initDict();

    protected abstract void generalList();

    public void resetData(List<List<string>> data)
    {
        reset(data);
        initDict();
        generalList();
    }
}

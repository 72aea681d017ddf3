/*
 * Keeps the raw rows from reset, and initDict maps each row's first cell to its second; GetValue
 * returns null for an unknown key.
 */
using System.Collections.Generic;

/// <summary>
/// cfg_sys: one setting per row, its key then its value.
/// </summary>
public class ConfigSys : AbstractConfig
{
    private List<List<string>> mRows;
    private Dictionary<string, string> __dict;

    public override void reset(List<List<string>> data)
    {
        mRows = data;
    }

    protected override void initDict()
    {
        __dict = new Dictionary<string, string>();
        foreach (List<string> row in mRows)
        {
            // Rows with fewer than two cells are skipped; a repeated key keeps the last row's
            // value.
            if (row.Count > 1)
                __dict[row[0]] = row[1];
        }
    }

    protected override void generalList()
    {
    }

    public string GetValue(string key)
    {
        string val;
        __dict.TryGetValue(key, out val);
        return val;
    }
}

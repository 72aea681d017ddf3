/*
 * Holds price parsing, the pack interface, and a persisted set of recorded pack ids. PackRecord
 * loads the set from PlayerData when it is built. Record and ResetRecord change the set and write
 * it back as one joined string, saving only when something changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using NSGiftSystem;
using System.Collections.Generic;
[Serializable]
public class WorthInfo
{
    public WorthType type;
    public int count;
    public WorthInfo(string pType, string pCount)
    {
        this.type = (WorthType)System.Enum.Parse(typeof(WorthType), pType);
        this.count = int.Parse(pCount);
    }
    /// <summary>
    /// Gold is tried before Jewel; if the table has neither key, type and count keep their default
    /// values.
    /// </summary>
    public WorthInfo(Hashtable table)
    {
        if (table.ContainsKey(WorthType.Gold.ToString()))
        {
            this.type = WorthType.Gold;
            this.count = int.Parse(table[WorthType.Gold.ToString()].ToString());
        }
        else if (table.ContainsKey(WorthType.Jewel.ToString()))
        {
            this.type = WorthType.Jewel;
            this.count = int.Parse(table[WorthType.Jewel.ToString()].ToString());
        }
    }
}
public interface IPackItem
{
	int id { get; }
	bool repeat { get; }
	bool Visit(NSGiftSystem.IPackChacker checker);
}
public class PackRecord
{
    /// <summary>
    /// Ids of packs that have been recorded; the set ignores duplicates, and Record logs them.
    /// </summary>
    private HashSet<int> record = new HashSet<int>();
    private static readonly string Key_Record = "Key_PackRecord";
    /// <summary>
    /// Static, so every PackRecord instance shares this one builder when saving.
    /// </summary>
    private static readonly StringBuilder buffer = new StringBuilder(1024);
    public PackRecord()
    {
        this.Load();
    }
    void Load()
    {
        record.Clear();
        string data = PlayerData.GetString(Key_Record, string.Empty);
        if (string.IsNullOrEmpty(data))
            return;
        // Parses the stored string split on ","; a null result leaves the set empty.
        var datas = SerializeTool.ParseToArr<int>(int.Parse, data, ",");
        if (datas == null)
            return;
        for (int i = 0; i < datas.Length; i++)
        {
            this.record.Add(datas[i]);
        }
    }
    /// <summary>
    /// Removes only packs marked repeat, so one-time packs stay recorded, and saves once if any id
    /// was removed.
    /// </summary>
    public void ResetRecord(PackItem[] items)
    {
        if (items == null || items.Length == 0)
            return;
        var saved = false;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].repeat && this.record.Remove(items[i].id))
            {
                Debugger.Log("reset pack record for pack id : " + items[i].id);
                saved = true;
            }
        }
        if (saved)
            Save();
    }
    public bool HasRecord(int index)
    {
        return this.record.Contains(index);
    }
    /// <summary>
    /// A repeated id is logged and ignored without saving; a new id is saved at once.
    /// </summary>
    public void Record(int index)
    {
        if (this.record.Contains(index))
        {
            Debugger.LogError("index repeat : " + index);
            return;
        }
        this.record.Add(index);
        Save();
    }
    /// <summary>
    /// Writes each id followed by the separator constant, so the stored string ends with a
    /// separator.
    /// </summary>
    private void Save()
    {
        buffer.Length = 0;
        foreach (var val in this.record)
        {
            buffer.Append(val);
            buffer.Append(Const.stringSplitSymble1);
        }
        Debugger.Log(buffer.ToString());
        PlayerData.SetString(Key_Record, buffer.ToString());
    }
}

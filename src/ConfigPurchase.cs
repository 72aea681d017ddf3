/*
 * Holds the purchase rows: reset parses each one into PurchaseData, initDict indexes them by
 * purchaseIndex, and GetPurchase reads only that dictionary, which exists only after resetData has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cfg_purchase table, by purchase index.
/// </summary>
public class ConfigPurchase : AbstractConfig
{
    private Dictionary<int, PurchaseData> __dict;

    [SerializeField]
    List<PurchaseData> listPurchase;

    public override void reset(List<List<string>> data)
    {
        listPurchase = new List<PurchaseData>();
        foreach (List<string> list in data)
        {
            listPurchase.Add(PurchaseData.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<int, PurchaseData>();
        // With no parsed list the dictionary stays empty, so every GetPurchase call returns null.
        if (listPurchase == null)
        {
            return;
        }
        foreach (PurchaseData data in listPurchase)
        {
            // If purchaseIndex repeats, the later row wins.
            __dict[data.purchaseIndex] = data;
        }
    }

    protected override void generalList()
    {
    }

    /// <summary>
    /// Null for an unknown index.
    /// </summary>
    public PurchaseData GetPurchase(int purchaseIndex)
    {
        PurchaseData ret = null;
        __dict.TryGetValue(purchaseIndex, out ret);
        return ret;
    }
}

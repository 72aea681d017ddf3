/*
 * Converts a gift catalogue between a Hashtable holding ArrayLists under "freeGift" and "payGift"
 * and two dictionaries of gift objects keyed by gift id. Each array entry becomes a FreeGiftObject
 * or PayGiftObject. ToHashTable rebuilds both arrays from the dictionaries' values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftConfig
{
    private Dictionary<int, IGiftInterface> freeGift = new Dictionary<int,IGiftInterface>();
    private Dictionary<int, IGiftInterface> payGift = new Dictionary<int,IGiftInterface>();

    public List<FreeGiftObject> freeGiftList;
    public List<PayGiftObject> payGiftList;

    public GiftConfig (List<FreeGiftObject> freeGiftList)
    {
    }

    public GiftConfig(Hashtable gift)
    {
        JsonToCode(gift);
    }
    
    public Hashtable ToHashTable()
    {
        return CodeToJson();
    }
    
    private void JsonToCode(Hashtable table)
    {
        // Both keys must hold ArrayLists; a missing key gives null, and the loop's list.Count then
        // throws.
        JsonToFreeGifts((ArrayList)table["freeGift"]);
        JsonToPayGifts((ArrayList)table["payGift"]);
    }
    
    private Hashtable CodeToJson()
    {
        Hashtable resulet = new Hashtable();
        // The array order follows dictionary enumeration, which is not guaranteed to match the
        // order of the input.
        resulet["freeGift"] = GenerateJsonArray(freeGift);
        resulet["payGift"] = GenerateJsonArray(payGift);
        return resulet;
    }
    
    private void JsonToFreeGifts(ArrayList list)
    {
        for(int i=0; i < list.Count; i++)
        {
            Hashtable table = (Hashtable)list[i];
            FreeGiftObject gift = new FreeGiftObject(table);
            // Dictionary.Add throws ArgumentException when two entries share a giftID.
            freeGift.Add(gift.giftID,gift);
            
        }
    }
    
    private void JsonToPayGifts(ArrayList list)
    {

        for(int i=0; i < list.Count; i++)
        {
            Hashtable table = (Hashtable)list[i];
            PayGiftObject gift = new PayGiftObject(table);
            payGift.Add(gift.giftID, gift);
            
        }
    }
    
    private ArrayList GenerateJsonArray(Dictionary<int, IGiftInterface> gifts)
    {
        ArrayList mArray = new ArrayList();
        foreach ( KeyValuePair<int, IGiftInterface> pair in gifts)
        {
            // The call goes through the interface, which reaches the explicitly implemented
            // ToHashTable of each gift type.
            mArray.Add(pair.Value.ToHashTable());
        }
        return mArray;
        
    }
    
    
    
}

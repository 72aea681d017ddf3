/*
 * Wraps a PayGiftItem as an IGiftInterface. The item is either filled from a Hashtable using the
 * GiftJsonUtils keys or taken ready-made. The same three keys are written back by ToHashTable. The
 * free-button flag is always false.
 */
using System.Collections;
using UnityEngine;

public class PayGiftObject : IGiftInterface
{
    PayGiftItem mData;

    public PayGiftObject(Hashtable table)
    {
        mData = new PayGiftItem();
        JsonToCode(table);
    }

    public PayGiftObject(PayGiftItem item)
    {
        // The item is kept by reference, so later changes made through it show up here.
        mData = item;
    }
    
    string IGiftInterface.picture
    {
        get
        {
            return mData.Picture;
        }
    }
    
    bool IGiftInterface.FreeButtom
    {
        get
        {
            return false;
        }
    }
    
    Hashtable IGiftInterface.ToHashTable()
    {
        return CodeToJson();
    }
    
    private void JsonToCode(Hashtable table)
    {
        // The (int) cast unboxes, so the table must hold a boxed int; a boxed long or double
        // throws InvalidCastException.
        mData.giftID = (int)table[GiftJsonUtils.KEY_ID];
        mData.name = (string)table[GiftJsonUtils.KEY_Name];
        mData.Picture = (string)table[GiftJsonUtils.KEY_Picture]; 
    }
    
    private Hashtable CodeToJson()
    {
        Hashtable table = new Hashtable();
        
        table[GiftJsonUtils.KEY_ID] = mData.giftID;
        table[GiftJsonUtils.KEY_Name] = mData.name;
        table[GiftJsonUtils.KEY_Picture] = mData.Picture;
        
        return table; 
    }   
    
    public int giftID
    {
        get
        {
            return mData.giftID;
        }
    }
}

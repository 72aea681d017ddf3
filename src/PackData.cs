/*
 * Holds the gift pack data model. A channel owns normal packs, random packs and nodes keyed by
 * GameNode, and packs and nodes refer back to their channel to resolve ids. A random pack lists
 * (pack id, weight) pairs and draws one normal pack by cumulative weight. The second draw first
 * filters the list through PackChecker. PackNode decides by count, rate, a dice roll and the
 * current hour whether it may show.
 */
using System.Collections.Generic;
public class PackRandom : IPackItem
{
    /// <summary>
    /// Each entry's i1 is a normal pack id in the parent channel and i2 is its weight.
    /// </summary>
    public List<Int_Int> mRealPacks;

    private PackChannel mParent;
    public PackRandom(PackChannel parent)
    {
        this.mParent = parent;
    }

    public bool Visit(NSGiftSystem.IPackChacker checker)
    {
        return checker.Visit(this);
    }

    public int id
    {
        get;
        set;
    }
    public string name
    {
        get;
        set;
    }
    /// <summary>
    /// Always true, so ResetRecord would treat a random pack as repeatable.
    /// </summary>
    public bool repeat
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Builds cumulative weights and draws once. For example, weights 30 and 70 give bounds 30 and
    /// 100. Range(0,100) yields 0..99, and values 0..29 pick the first pack. An empty mRealPacks
    /// makes the last-element read throw. An ID missing from the channel yields a null entry.
    /// </summary>
    public PackItem GetPackItem()
    {
        List<Tuple<PackItem, int>> list = new List<Tuple<PackItem, int>>();
        int s = 0;
        for (int i = 0; i < mRealPacks.Count; i++)
        {
            var pack = this.mParent.GetPackItem(mRealPacks[i].i1);
            s += this.mRealPacks[i].i2;
            list.Add(Tuple.Create(pack, s));
        }
        // If every weight is 0, maxRange is 0 and Range(0, 0) returns 0, which is never below a
        // bound of 0, so the result is null.
        int maxRange = list [list.Count - 1].mVal2;
        var val = UnityEngine.Random.Range(0, maxRange);
        PackItem picked = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (val < list [i].mVal2)
            {
                picked = list [i].mVal1;
                break;
            }
        }
        return picked;
    }

    /// <summary>
    /// Looks the id up in the parent channel; an unknown id gives null.
    /// </summary>
    public PackItem GetRealPack(int realPackID)
    {
       return this.mParent.GetPackItem(realPackID);
    }

    /// <summary>
    /// Same draw, but only over packs CheckNormal rates 0 (not owned, not bought). If none qualify,
    /// there is nothing to draw from and the result is null.
    /// </summary>
    public PackItem GetRealPack(NSGiftSystem.PackChecker checker)
    {
        List<Tuple<PackItem, int>> list = new List<Tuple<PackItem, int>>();
        int s = 0;
        for (int i = 0; i < mRealPacks.Count; i++)
        {
            var pack = this.mParent.GetPackItem(mRealPacks[i].i1);
            // CheckNormal returns 0 for a null pack, so an id missing from the channel still joins
            // the draw and can be picked as null.
            if (checker.CheckNormal(pack) == 0)
            {
                s += this.mRealPacks[i].i2;
                list.Add(Tuple.Create(pack, s));
            }
        }
        if (list.Count == 0)
            return null;
        int maxRange = list [list.Count - 1].mVal2;
        var val = UnityEngine.Random.Range(0, maxRange);
        PackItem picked = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (val < list [i].mVal2)
            {
                picked = list [i].mVal1;
                break;
            }
        }
        return picked;
    }
}
public class PackItem : IPackItem
{
    public int id { get; set; }
    public string name { get; set; }
    public PackType type { get; set; }
    public bool repeat { get; set; }
    public BasePrice price { get; set; }
    public string primePrice { get; set; }
    public bool line { get; set; }
    public string salePrice { get; set; }
    /// <summary>
    /// Public fields rather than properties; MainUIGift shows the timed button only while this time
    /// is still in the future.
    /// </summary>
    public System.DateTime dueTime;
    public bool ignoreDueTime;
    public string btnLabel;
    public BaseItem[] items { get; set; }

    public bool Visit(NSGiftSystem.IPackChacker checker)
    {
        return checker.Visit(this);
    }
}
public class PackChannel
{
    public string channel;
    public PackItem[] pack;
    public PackRandom[] randomPacks;
    public Dictionary<GameNode, PackNode> nodes;

    /// <summary>
    /// Returns null for a node that is not configured.
    /// </summary>
    public PackNode GetPackNode(GameNode node)
    {
        PackNode val = null;
        if (this.nodes.TryGetValue(node, out val))
            return val;
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first pack with a matching id, or null when none matches.
    /// </summary>
    public PackItem GetPackItem(int packID)
    {
        PackItem result = null;
        for (int i = 0; i < this.pack.Length; i++)
        {
            if (this.pack [i].id == packID)
            {
                result = this.pack [i];
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Same first-match scan over the random packs.
    /// </summary>
    public PackRandom GetRandomPack(int packID)
    {
        PackRandom result = null;
        for (int i = 0; i < this.randomPacks.Length; i++)
        {
            if (this.randomPacks [i].id == packID)
            {
                result = this.randomPacks [i];
                break;
            }
        }
        return result;
    }
}
public class PackNode
{
    public PackChannel parent;
    public GameNode node;
    public float rate;
    /// <summary>
    /// One character per hour of the day, read with the hour of DateTime.Now.
    /// </summary>
    public string popupTimes;
    public List<Elem> packList;
    public enum Type
    {
        Normal,
        Random
    }

    public class Elem
    {
        public PackNode.Type type;
        public int packId;
        public int rate;
        public PackNode node;
        public Elem(PackNode.Type t, int id, int rate, PackNode parent)
        {
            this.type = t;
            this.packId = id;
            this.node = parent;
            this.rate = rate;
        }
    }
    public PackNode(PackChannel p)
    {
        this.parent = p;
    }

    public PackNode.Elem this[int index]
    {
        get
        {
            return this.packList [index];
        }
    }

    /// <summary>
    /// Checks run in order: 1 for no packs, 2 for a rate of 0 or less, 3 when a roll of 0 to 99 is
    /// above the rate, and 4 when the hour's character is '0'. For example, with a rate of 50,
    /// rolls 51 to 99 give 3. Any character other than '0' opens the hour.
    /// </summary>
    public int IsValidNode()
    {
        if (this.packList == null || this.packList.Count == 0)
        {
            return 1;
        }
        if (this.rate <= 0f)
        {
            return 2;
        }
        if (UnityEngine.Random.Range(0, 100) > this.rate)
        {
            return 3;
        }
        var now = System.DateTime.Now;
        int hour = now.Hour;
        if (this.popupTimes [hour] == '0')
        {
            return 4;
        }
        return NodeCheck.OK;
    }

    /// <summary>
    /// The Conditional attribute removes calls outside the editor, including evaluation of their
    /// arguments.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public void PrintLog(int errCode)
    {
        if (errCode == 1)
        {
            Debugger.Log("该节点无礼包");
        }
        else if (errCode == 2)
        {
            Debugger.Log("该节点概率小于");
        }
        else if (errCode == 3)
        {
            Debugger.Log("随机概率 < 设定概率");
        }
        else if (errCode == 4)
        {
            Debugger.Log("该时段未开启");
        }
    }
}
public class PackConfig
{
    public Dictionary<string, PackChannel> channels;

    public PackChannel GetChannelConfig(string channel)
    {
        PackChannel val = null;
        if (this.channels.TryGetValue(channel, out val))
        {
            return val;
        }
        Debugger.Log("channel is not exist : " + channel);
        return this.DefaultChannel;
    }

    public PackNode GetPackNode(string channel, GameNode node)
    {
        return this.GetChannelConfig(channel).GetPackNode(node);
    }
	
	public PackChannel DefaultChannel
    {
        get
        {
            if (this.channels == null || this.channels.Count == 0)
                return null;
            return this.channels[PackTags.ChannelDefault];
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sends game nodes: a broadcast calls every listener of the node; a one-by-one run calls the
/// node's members one after another, the highest priority first, then onFinish.
/// </summary>
public class GameNodeMessage : IPurge
{
    private static GameNodeMessage s_instance;
    public static GameNodeMessage Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameNodeMessage();
            }
            return s_instance;
        }
    }

    private Dictionary<GameNode, Action<GameNode>> mBroadCasts = new Dictionary<GameNode, Action<GameNode>>();
    private Dictionary<GameNode, List<IOneByOne>> mOneByOnes = new Dictionary<GameNode, List<IOneByOne>>();

    public void RegistBroadCast(GameNode node, Action<GameNode> cb)
    {
        Action<GameNode> old;
        mBroadCasts.TryGetValue(node, out old);
        mBroadCasts[node] = old + cb;
    }

    public void RemoveBroadCast(GameNode node, Action<GameNode> cb)
    {
        Action<GameNode> old;
        if (mBroadCasts.TryGetValue(node, out old))
        {
            old -= cb;
            if (old == null)
                mBroadCasts.Remove(node);
            else
                mBroadCasts[node] = old;
        }
    }

    public void RegistOneByOne(GameNode node, IOneByOne member)
    {
        List<IOneByOne> list;
        if (!mOneByOnes.TryGetValue(node, out list))
        {
            list = new List<IOneByOne>();
            mOneByOnes[node] = list;
        }
        if (!list.Contains(member))
            list.Add(member);
    }

    public void RemoveOneByOne(GameNode node, IOneByOne member)
    {
        List<IOneByOne> list;
        if (mOneByOnes.TryGetValue(node, out list))
            list.Remove(member);
    }

    public void BroadCast(GameNode node)
    {
        Action<GameNode> cb;
        if (mBroadCasts.TryGetValue(node, out cb) && cb != null)
            cb(node);
    }

    /// <summary>
    /// Members of equal priority keep their order of registration. A node with no member runs
    /// onFinish at once.
    /// </summary>
    public void RunOneByOne(GameNode node, Action onFinish)
    {
        List<IOneByOne> list;
        var members = mOneByOnes.TryGetValue(node, out list)
            ? list.OrderByDescending(m => m.priority).ToList() : new List<IOneByOne>();
        new IteratorOneByOne(members, onFinish).CallNext();
    }

    void IPurge.PrePurge()
    {
        s_instance = null;
    }

    void IPurge.Purge()
    {
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// Walks a chain: each CallNext runs the next member, and after the last it runs onFinish once.
/// </summary>
public class IteratorOneByOne
{
    private List<IOneByOne> mList;
    private int mIndex;
    private Action mOnFinish;

    public IteratorOneByOne(List<IOneByOne> list, Action onFinish)
    {
        mList = list;
        mOnFinish = onFinish;
    }

    public void CallNext()
    {
        if (mIndex < mList.Count)
        {
            mList[mIndex++].Execute(this);
        }
        else if (mOnFinish != null)
        {
            Action act = mOnFinish;
            mOnFinish = null;
            act();
        }
    }
}

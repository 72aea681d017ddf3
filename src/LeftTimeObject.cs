using System;

/// <summary>
/// A countdown that runs its callback once when it reaches zero.
/// </summary>
public class LeftTimeObject
{
    public float mLeftTime;
    private Action mOnTimeout;

    public LeftTimeObject(float total, Action onTimeout)
    {
        mLeftTime = total;
        mOnTimeout = onTimeout;
    }

    public void Decrease(float time)
    {
        if (mLeftTime <= 0)
        {
            return;
        }
        mLeftTime -= time;
        if (mLeftTime <= 0)
        {
            mLeftTime = 0;
            CommonFunctions.CallAction(mOnTimeout);
        }
    }
}

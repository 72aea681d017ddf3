using UnityEngine;

/// <summary>
/// A shown piece of UI: Init runs once at Start, OnShow at Start and at each later show.
/// </summary>
public class UIDisplayBase : MonoBehaviour
{
    private bool mStarted;

    void Start()
    {
        Init();
        mStarted = true;
        OnShow();
    }

    // The first enable comes before Start, which shows it then.
    void OnEnable()
    {
        if (mStarted)
            OnShow();
    }

    protected virtual void Init()
    {
    }

    protected virtual void OnShow()
    {
    }
}

// Stand-in for NGUI's UIButton and UIToggle: a click (the OnClick message) runs their delegates while the script and its collider are enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled && UIToggle.ColliderOn(this)) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    // Setting a different value runs onChange.
    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled && ColliderOn(this)) value = !value;
    }

    // A disabled collider takes no touches.
    internal static bool ColliderOn(Component c)
    {
        Collider col = c.GetComponent<Collider>();
        return col == null || col.enabled;
    }
}

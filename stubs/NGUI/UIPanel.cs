// Stand-in for NGUI's UIPanel and UIScrollView: a clipped panel's depth, clip region and offset, and the scroll view on it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset = Vector2.zero;
    // Centre x, y and size z, w of the clip rectangle in the panel's space.
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

    // The clip rectangle moved by clipOffset.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }
}

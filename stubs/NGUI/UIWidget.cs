// Stand-in for NGUI's UIWidget, UIBasicSprite, UISprite and UILabel: sized, coloured UI elements that hold what is set (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // The sprite's pixel size is unknown without an atlas, so the size is kept.
    public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    // Kept within 0..1, as NGUI does.
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
}

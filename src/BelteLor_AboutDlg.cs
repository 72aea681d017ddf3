/*
 * Fills the about label on start with the bundle version, choosing the localized format by the
 * operator that PayUtil reports.
 */
using UnityEngine;

public class BelteLor_AboutDlg : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    // Use this for initialization
    void Start()
    {
        // Only Telcom_Blend gets the About_Label_DX format; every other operator uses About_Label.
        if (PayUtil.Instance.GetValidOperator() == PaySDK.Telcom_Blend)
        {
            label.text = string.Format(Localization.Get("About_Label_DX"), CompileConfig.Instance.bundleVersion);
        }
        else
        {
            label.text = string.Format(Localization.Get("About_Label"), CompileConfig.Instance.bundleVersion);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

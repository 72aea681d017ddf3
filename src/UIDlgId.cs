/// <summary>
/// Dialogs; each loads from the prefab "UI/<name>".
/// </summary>
public enum UIDlgId
{
    AwardInfoListDlg,
    Select,
    JewelLessDlg,
    JewelLessDlgMM,
    NoticeDlg,
    FreePackDlg,
    RolePackDlg,
    PetPackDlg,
    TimePackDlg,
    NodePackDlg,
    ExitDlg
}

/// <summary>
/// Full windows; each loads from the prefab "UI/<name>".
/// </summary>
public enum UIWindowId
{
    Home,
    StoreWindow
}

namespace GiftTools
{
    /// <summary>
    /// States of the config tool (EditorState); None is the state before any change.
    /// </summary>
    public enum State
    {
        None,
        Loadding
    }
}

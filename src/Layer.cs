/// <summary>
/// Layer numbers the scene scripts compare with GameObject.layer.
/// </summary>
public static class Layer
{
    public const int DRIVER = 8;
}

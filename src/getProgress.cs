/// <summary>
/// Parameterless callback returning progress as a float.
/// </summary>
public delegate float getProgress();

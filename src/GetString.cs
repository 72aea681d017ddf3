/// <summary>
/// Delegates that turn a stage mission item, or a scene stage mission item, into text.
/// </summary>
internal delegate string GetString(StageMissionItem item);

internal delegate string GetString2(SceneStageMissionItem item);

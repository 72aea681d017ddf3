/// <summary>A stage mission entry (GetString's delegate argument); the missions are not in this slice.</summary>
public class StageMissionItem
{
}

/// <summary>A scene mission entry (GetString2's delegate argument).</summary>
public class SceneStageMissionItem
{
}

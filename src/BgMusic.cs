/// <summary>Background tracks; SoundMgr loads each from Resources "Sound/{name}".</summary>
public enum BgMusic { Boss }

/// <summary>Named sound effects; SoundMgr loads each from Resources "Sound/{name}".</summary>
public enum EffectMusic { LiPao }

/// <summary>
/// Sound channels as SoundManager numbers them (1 BGM, 3 effects, 4 voice).
/// </summary>
public enum SoundType
{
    Sound_Bg = 1,
    Sound_Effect = 3,
    Sound_Voice = 4,
}

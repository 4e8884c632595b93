/// <summary>
/// The player's mode choice, kept by ModeManager
/// </summary>
public enum Mode
{
    STORY,
    CHALLENGE
}

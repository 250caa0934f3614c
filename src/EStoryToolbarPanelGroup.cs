/// <summary>
/// Toolbar panel groups; UNKNOWN, with value zero, is the default.
/// </summary>
public enum EStoryToolbarPanelGroup
{
    UNKNOWN,
    LEFT,
    RIGHT,
    MIDDLE,
    AUX
}

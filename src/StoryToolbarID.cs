/// <summary>
/// Serializable story toolbar identifiers; COUNT equals the number of entries before it.
/// </summary>
[System.Serializable]
public enum StoryToolbarID
{
    NONE,
    FREEMOVE,
    LOCATOR,
    LOCATABLES,
    FULLSCREEN,
    RESERVED_2,
    RESERVED_3,
    HIDE_TOOLBAR,
    SHOW_TOOLBAR,
    COUNT
}

/// <summary>
/// Story browser command identifiers, with NONE as the zero default.
/// </summary>
public enum StoryBrowserID
{
    NONE,
    HIDE,
    SHOW,
    INDEX,
    SCRIPT,
    REPLAY,
    PLAY,
    STOP,
    PREVIOUS,
    NEXT,
    FULLSCREEN
}

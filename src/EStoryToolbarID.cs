/// <summary>
/// Story toolbar identifiers, with UNKNOWN as the zero default value.
/// </summary>
public enum EStoryToolbarID
{
    UNKNOWN,
    MOVE_OBJECT,
    DISTILLEDWATER_ORIGIN_POSITION
}

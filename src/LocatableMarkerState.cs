/// <summary>
/// States a locatable marker can take, with NORMAL as the zero default.
/// </summary>
public enum LocatableMarkerState
{
    NORMAL,
    PREACTIVATED,
    ACTIVATED,
    DISABLED,
    INSTANT
}

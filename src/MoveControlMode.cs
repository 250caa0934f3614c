/// <summary>
/// Two movement control modes, with LOOK_AT as the zero default.
/// </summary>
public enum MoveControlMode
{
    LOOK_AT,
    FREE_MOVE
}

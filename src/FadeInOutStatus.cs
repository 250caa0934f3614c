/// <summary>
/// Fade directions, some tied to a collision; In is the default.
/// </summary>
public enum FadeInOutStatus
{
    In,
    Out,
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision
}

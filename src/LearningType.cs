/// <summary>
/// Learning content kinds; NONE is -1, so SYNOPSIS is zero.
/// </summary>
public enum LearningType
{
    NONE=-1,
    SYNOPSIS,
    PRINCIPLE,
    ELEMENT,
    TOOL,
    BEER,
    CURVE
}

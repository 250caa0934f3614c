/// <summary>
/// Tool kinds; NONE is -1, so BEAKER is zero.
/// </summary>
public enum ToolType
{
    NONE=-1,
    BEAKER,
    DIGITALPIPET,
    MICROSCALE,
    HOTPLATE,
    FUMEHOOD
}

/// <summary>
/// Control modes: Automatic, the zero default, then Move and Rotate.
/// </summary>
public enum ModeType { Automatic, Move, Rotate }

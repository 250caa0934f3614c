/// <summary>
/// Axis sets for random moves, with None as the zero default.
/// </summary>
public enum RandomMoveCoordinates { None, XY, XZ, YZ, XYZ }

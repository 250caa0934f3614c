/// <summary>
/// Pipette states: None, then FirstStop, ReleasePosition and SecondStop.
/// </summary>
public enum Pipette_Stat { None, FirstStop, ReleasePosition, SecondStop }

/// <summary>
/// Door states, with None as the zero default value.
/// </summary>
public enum DoorStatus { None, Open, Close }

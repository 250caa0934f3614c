/// <summary>
/// Ejector states: None, the default, or Press.
/// </summary>
public enum Pipette_Ejector_Stat { None, Press }

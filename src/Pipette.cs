/// <summary>
/// Pipette sizes; NONE is -1, so Pipette20 is zero.
/// </summary>
public  enum Pipette {NONE = -1, Pipette20, Pipette100, Pipette200, Pipette1000, Pipette5000 }

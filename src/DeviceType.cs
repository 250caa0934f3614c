/// <summary>
/// A serializable list of device kinds; LENGTH equals the number of entries before it.
/// </summary>
[System.SerializableAttribute]
 public enum DeviceType {NONE, UVVIS, FTIR, AAS, LENGTH };

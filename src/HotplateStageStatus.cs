/// <summary>
/// Hot plate stage steps in order, with NONE set to -1.
/// </summary>
public enum HotPlateStageStatus {NONE=-1, BEAKER_ON_HOTPLATE, POWER_ON, SET_TEMPERATURE, BEAKER_ON_TABLE, POWER_OFF }

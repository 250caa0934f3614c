/// <summary>
/// Toolbar button states, with NONE as the zero default.
/// </summary>
public enum ToolbarButtonState
{
	NONE,
	HOLD_READY,
	HOLD_OBJECT,
    LAY_READY
}

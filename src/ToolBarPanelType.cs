/// <summary>
/// Toolbar panel states, NORMAL_STATE or HIDED_STATE, with the first as zero.
/// </summary>
public enum ToolBarPanelType
{
    NORMAL_STATE,
    HIDED_STATE
}

/// <summary>
/// Toolbar item kinds: a button or a dropdown, with button as the default.
/// </summary>
public enum ToolbarItemType
{
    BUTTON_ITEM,
    DROPDOWN_ITEM
}

/// <summary>
/// Show and hide states, including the SHOWING and HIDING states, with NONE as default.
/// </summary>
public enum EShowHide { NONE, SHOW, HIDE, SHOWING, HIDING};

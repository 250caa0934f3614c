/// <summary>
/// Serializable tutorial steps, listed from NONE through END, then OTHERS.
/// </summary>
[System.SerializableAttribute]
public enum ETutorial {NONE, START, SCREEN_GUIDE, SCREEN_COMPONENT, MOVE_GUIDE, TOOLBAR_GUIDE, CONTENT_GUIDE, END, OTHERS };

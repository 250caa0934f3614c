/// <summary>
/// Serializable story-telling modes; AUTOMATIC is zero and so the default.
/// </summary>
[System.SerializableAttribute]
public enum EStoryTelling {AUTOMATIC, INTERACTION, MANUAL };

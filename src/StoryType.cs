/// <summary>
/// Story kinds; NONE is -1, and LENGTH equals the number of entries from TURORIAL onward.
/// </summary>
public enum StoryType {NONE=-1, TURORIAL, BASICS, EXERCISE, PRACTICE, 
	FTIR_BASICS, FTIR_EXERCISE, FTIR_PRACTICE,
	AAS_BASICS, AAS_EXERCISE, AAS_PRACTICE,
	LENGTH
}

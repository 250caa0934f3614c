namespace StoryMaker
{
    // Action의 진행 상태. StoryCondition은 순서로 비교하므로(s >= State) 진행 순서대로 둔다.
    public enum EActionStatus
    {
        NONE,
        PRECONDITION,
        PLAYING,
        PLAYDONE,
        POSTCONDITION,
        DONE,
    }
}

namespace StoryMaker
{
    // StoryCondition이 가리키는 Action의 종류 (TakeShot 안의 PlayActors, ScreenPlays, StoryScripts)
    public enum EActionType
    {
        NONE,
        PLAY_ACTOR,
        SCREEN_PLAY,
        STORY_SCRIPT,
    }
}

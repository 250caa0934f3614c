/*
 * Story command set; the camera director acts only on ENABLE, others finish immediately.
 */
namespace StoryMaker
{
    // StoryPlayActor가 대상에게 내리는 동작 명령
    public enum EActionCommand
    {
        /// <summary>
        /// The camera director logs NONE as an unsupported command.
        /// </summary>
        NONE,
        ACTION,
        SHOW,
        ENABLE,
        ACTIVATE,
        HIGHLIGHT,
        SELECT,
        BLINK,
        TRANSFORM,
        TRANSITION,
        CUSTOM,
    }
}

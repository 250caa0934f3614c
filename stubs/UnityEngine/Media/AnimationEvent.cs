// Stand-in for UnityEngine.AnimationEvent: a message that a clip sends to its object at a time.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
    }
}

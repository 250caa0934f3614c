// Stand-in for UnityEngine.EventSystems.EventTriggerType: the event kinds an EventTrigger entry listens to.
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3
    }
}

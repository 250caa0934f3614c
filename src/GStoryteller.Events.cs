/*
 * Typed UnityEvent wrappers for storyteller status changes and outline-name notifications.
 */
using UnityEngine.Events;

[System.Serializable]
public class StorytellerStatusEvent : UnityEvent<GStoryteller.EStatus>
{
    public StorytellerStatusEvent()
    {
    }
}

public class StoryOutlineChangedEvent : UnityEvent<string>
{
}

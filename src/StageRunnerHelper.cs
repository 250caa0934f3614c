/*
 * Base runner whose RunPlayActor only warns and never calls done, so subclasses must override it
 * and call done themselves.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class StageRunnerHelper : MonoBehaviour, IRunPlayActor
{
    public string m_StageHelperName;

    public virtual void RunPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Should override this method");
    }

    public string GetRunnerName()
    {
        return m_StageHelperName;
    }
}

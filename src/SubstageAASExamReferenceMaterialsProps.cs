using UnityEngine;

using StoryMaker;

public class SubstageAASExamReferenceMaterialsProps : StageProps
{
    /// <summary>
    /// Holds the SubstageAASExamReferenceMaterials component from the same GameObject; it stays
    /// null until Start runs.
    /// </summary>
    SubstageAASExamReferenceMaterials m_SubStageControlScript;

	public SubstageAASExamReferenceMaterialsProps()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Unity's GetComponent returns null if the GameObject has no such component.
        m_SubStageControlScript = gameObject.GetComponent<SubstageAASExamReferenceMaterials>();
    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        // Logs the custom command text as a warning; done is not invoked here.
        Debug.LogWarning("SubstageAASExamReferenceMaterialsProps Custom Props PlayActor = " + playActor.CustomCommand);
    }
}

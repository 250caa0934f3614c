using UnityEngine;

// StoryboardCameraLooker - Storyboard별 카메라 LookAt 대상 참조
[System.Serializable]
public class StoryboardCameraLooker
{
    /// <summary>
    /// Matched against the storyboard name in CameraWalkTo.
    /// </summary>
    public string Name;
    public Transform LookTarget;

    public StoryboardCameraLooker()
    {
    }
}

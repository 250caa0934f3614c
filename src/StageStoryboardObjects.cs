/*
 * Serializable per-storyboard lists of transforms to highlight, hide and show, matched by Name.
 */
using UnityEngine;

// StageStoryboardObject - Stage별 Storyboard별 Object 참조
[System.Serializable]
public class StageStoryboardObjects
{
    public string Name;
    public Transform[] HighlightObjects;
    public Transform[] HideObjects;
    public Transform[] ShowObjects;

    public StageStoryboardObjects()
    {
    }
}

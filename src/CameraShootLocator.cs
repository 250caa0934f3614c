/*
 * Holds a serializable camera shot locator (name, title, category, position, rotation,
 * translation, marker and story type) and loads it from JSON text assets under Resources. Loading
 * and the existence check build the same resource path from the story name and the locator name.
 * Saving here only logs a warning and reports success.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CameraShootLocator
{
    [ReadOnly(false)]
    public string Name;
    public string Title;
    public string Category;
    public Vector3 Position;
    public Vector3 Rotation;
    public Vector3 Translation;

    public CameraLocatableMarker Marker = null;

    [ReadOnly(false)]
    public StoryType SceneType = StoryType.NONE;

    // Constructor =======================================================
    public CameraShootLocator()
    { }

    /// <summary>
    /// Writes nothing and always returns true, so callers cannot use the result to tell whether a
    /// save happened.
    /// </summary>
    public static bool SaveLocator(CameraShootLocator shootLocator)
    {
        Debug.LogWarning("SaveLocator support only unity editor");
        return true;
    }

    public static CameraShootLocator LoadLocator(string locatorName, StoryType storyType)
    {
        // NONE has no story folder, so loading logs an error and returns null.
        if(storyType == StoryType.NONE)
        {
            Debug.LogError("카메라 로케이터의 기본 Scene이 설정되지 않았습니다.");
            return null;
        }

        // Path is CameraLocator/<story name>/<locator name>, with no file extension, as
        // Resources.Load expects; a missing asset gives null rather than an exception.
        string ccsUrl = "CameraLocator/" + PelraRixManager.StoryName(storyType) + "/" + locatorName;
        var locatorTextAsset = Resources.Load<TextAsset>(ccsUrl);

        if (null == locatorTextAsset)
            return null;
        else
            return JsonUtility.FromJson<CameraShootLocator>(locatorTextAsset.text);
    }

    /// <summary>
    /// Loads the asset only to test it for null, so this costs as much as a full load minus the
    /// JSON parse.
    /// </summary>
    public static bool IsExists(string locatorName, StoryType storyType)
    {
        if (storyType == StoryType.NONE)
        {
            return false;
        }

        string ccsUrl = "CameraLocator/" + PelraRixManager.StoryName(storyType) + "/" + locatorName;
        var locatorTextAsset = Resources.Load<TextAsset>(ccsUrl);

        return (null != locatorTextAsset);
    }
}

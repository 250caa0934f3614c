/*
 * Sets every rotation, pan and zoom lock on the scene's GCameraDirector at once: Lock sets all
 * five flags to true and UnLock clears the same five, so each call undoes the other.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public void Lock()
    {
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;
        SingleSceneObject<GCameraDirector>.G.m_LockTranslationX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockTranslationY = true;
        SingleSceneObject<GCameraDirector>.G.m_LockZoom = true;
    }

    public void UnLock()
    {
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;
        SingleSceneObject<GCameraDirector>.G.m_LockTranslationX = false;
        SingleSceneObject<GCameraDirector>.G.m_LockTranslationY = false;
        SingleSceneObject<GCameraDirector>.G.m_LockZoom = false;
    }
}

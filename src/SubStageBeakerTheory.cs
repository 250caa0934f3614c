/*
 * Drives the beaker tool's part of the stage. PrepareSubstage activates its use objects and hides
 * its unused ones, and FinalizeSubstage hides the use objects again. Its close button asks the
 * active StageTool for the prologue, and the video buttons forward to the assigned player.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

public class SubStageBeakerTheory : MonoBehaviour
{
    public GameObject m_BeakerModelObj;
    public Transform m_BeakerModelCenter;
    public GameObject m_CameraParentObj;
    public Camera m_ToolModelsCamera;    
    public GameObject[] m_UseObject;
    public GameObject[] m_UnUsedObject;
    public ToolVideoPlayer m_VideoPlayer;



    public void PrepareSubstage()
    {
        Debug.Log("SubStageBeakerTheory Prologue is prepared!!!");

        foreach (GameObject obj in m_UseObject)
        {
            obj.SetActive(true);
        }

        foreach (GameObject obj in m_UnUsedObject)
        {
            obj.SetActive(false);
        }        
    }

    /// <summary>
    /// Hides use objects from index 2 on, leaving the first two active; with five objects, indexes
    /// 2 to 4 are hidden.
    /// </summary>
    public void FinalizeSubstage()
    {
        Debug.Log("SubStageBeakerTheory Prologue is finalized!!!"); 
        int i =0;
        foreach (GameObject obj in m_UseObject)
        {
            if (i > 1)
            {
                obj.SetActive(false);
            }
            i++;
        }
    }

    public void OnClickCloseButton()
    {
        
        // The active stage must be a StageTool, or the cast throws InvalidCastException.
        StoryStage script = SingleSceneObject<GStageDirector>.G.ActiveStage;
        StageTool tool = (StageTool)script;
        tool.ModelClickEvent("PROLOGUE");
    }

    public void VideoPlayButton()
    {
        if (m_VideoPlayer == null)
            return;

        m_VideoPlayer.Play();
    }

    public void VideoStopButton()
    {
        if (m_VideoPlayer == null)
            return;

        m_VideoPlayer.Stop();
    }
}

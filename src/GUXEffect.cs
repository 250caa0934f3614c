using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Class : GUXEffect
/// <para> 인터랙션 이펙트 처리 담당 </para> 
/// </summary>
public class GUXEffect : SingleSceneObject<GUXEffect>
{


    public AudioSource m_AudioSourceHover;
    public AudioSource m_AudioSourceClick;
    /// <summary>
    /// Read by CursorControl, which suspends cursor changes while this is true.
    /// </summary>
    public bool IsHover;

    /// <summary>
    /// method : OnHover
    /// <para> OnHover </para> 
    /// </summary>
    public void OnHover()
    {
        IsHover = true;

        // Stop before Play restarts the sound from the beginning on rapid repeated events.
        m_AudioSourceHover.Stop();
        m_AudioSourceHover.Play();
    }

    /// <summary>
    /// method : OnExit
    /// <para> OnExit </para> 
    /// </summary>
    public void OnExit()
    {
        IsHover = false;

    }

    /// <summary>
    /// method : OnClick
    /// <para> OnClick </para> 
    /// </summary>
    public void OnClick()
    {
        m_AudioSourceClick.Stop();
        m_AudioSourceClick.Play();

    }



}

/*
 * Plays a video clip, loaded by name from Resources, into a RenderTexture shown on this object's
 * RawImage. Play and stop buttons appear only while the pointer hovers. Start must run before
 * Play, Stop or any pointer event, because it finds the player, the image and the child buttons.
 * Update tints the image white while the video plays and black otherwise. Play and Stop switch
 * which button is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Video;

public class VideoPlayControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public VideoPlayer m_VideoPlayer;
    public RawImage m_FrameContainer;

    RenderTexture m_VideoTexture;
    GameObject m_PlayButton;
    GameObject m_StopButton;
    bool m_Initialized;
    string m_VideoName;
    public string VideoName
    {
        get { return m_VideoName; }
        set { m_VideoName = value; }
    }

    void Start()
    {
        // Start replaces any references set in the inspector with the components on this same
        // object.
        m_VideoPlayer = this.gameObject.GetComponent<VideoPlayer>();
        m_FrameContainer = this.gameObject.GetComponent<RawImage>();

        RectTransform rectTransform = (RectTransform)gameObject.transform;
        // The rect size is truncated to whole pixels, so a 320.6 by 180.4 rect gives a 320 by 180
        // texture with no depth buffer.
        m_VideoTexture = new RenderTexture((int)rectTransform.rect.width, (int)rectTransform.rect.height, 0);

        m_FrameContainer.color = Color.black;

        m_VideoPlayer.targetTexture = m_VideoTexture;
        // Transform.Find looks for these names among the direct children; a missing child makes
        // the .gameObject access throw.
        m_PlayButton = gameObject.transform.Find("PlayButton").gameObject;
        m_StopButton = gameObject.transform.Find("StopButton").gameObject;
        m_PlayButton.SetActive(false);
        m_StopButton.SetActive(false);

        m_Initialized = true;
    }

    void Update()
    {
        // RawImage color multiplies the texture, so black hides the frame and white shows it
        // unchanged.
        if (m_VideoPlayer.isPlaying)
        {
            m_FrameContainer.texture = m_VideoTexture;
            m_FrameContainer.color = Color.white;
        }
        else
        {
            m_FrameContainer.color = Color.black;
        }
    }

    public void Init()
    {
        // Before Start has run, the image reference may still be unset, so Init does nothing.
        if (!m_Initialized)
        {
            return;
        }
        m_FrameContainer.color = Color.black;
    }


    public void Play()
    {
        // The clip is loaded from "Video/" plus the name inside a Resources folder. If it is not
        // found or is not a VideoClip, the clip is null and nothing plays or changes.
        m_VideoPlayer.clip = Resources.Load("Video/" + m_VideoName, typeof(VideoClip)) as VideoClip;
        if (m_VideoPlayer.clip)
        {
            m_VideoPlayer.Play();
            m_PlayButton.SetActive(false);
            m_StopButton.SetActive(true);
        }

    }
    public void Stop()
    {
        if (m_VideoPlayer != null)
        {
            if (m_VideoPlayer.clip)
            {
                // The buttons are switched only when a clip is actually playing; otherwise Stop
                // has no effect.
                if (m_VideoPlayer.isPlaying)
                {
                    m_VideoPlayer.Stop();
                    m_PlayButton.SetActive(true);
                    m_StopButton.SetActive(false);
                }
            }

        }
    }
    #region IPointerEnterHandler - implementation
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering shows the button that matches the current play state.
        if (m_VideoPlayer.isPlaying)
        {
            m_PlayButton.SetActive(false);
            m_StopButton.SetActive(true);
        }
        else
        {
            m_PlayButton.SetActive(true);
            m_StopButton.SetActive(false);
        }
    }
    #endregion

    #region IPointerExitHandler - implementation
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the control hides both buttons whatever the play state.
        m_PlayButton.SetActive(false);
        m_StopButton.SetActive(false);
    }
    #endregion

}

/*
 * Plays a VideoPlayer clip into a RenderTexture shown by a RawImage on the same object. Update
 * paints the image white with the video while playing and black otherwise. Play and Stop buttons
 * appear only while the pointer is over it, and Play and Stop switch which one shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;

public class ToolVideoPlayer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public VideoPlayer m_VideoPlayer;
    public int m_VideoWidth = 640;
    public int m_VideoHeight = 360;
    private RawImage m_FrameContainer;
    private RenderTexture m_VideoTexture;

    public GameObject m_PlayButton;
    public GameObject m_StopButton;

    private bool m_Initialized;

    void Start()
    {
        // Replaces any inspector value with this object's VideoPlayer; a RawImage must also be on
        // this object.
        m_VideoPlayer = gameObject.GetComponent<VideoPlayer>();
        m_FrameContainer = gameObject.GetComponent<RawImage>();

        m_VideoTexture = new RenderTexture(640, 360, 0);

        m_FrameContainer.color = Color.black;
        m_VideoPlayer.targetTexture = m_VideoTexture;

        // At the clip's end the player is stopped, so Update turns the image black again.
        m_VideoPlayer.loopPointReached  += OnMovieFinished;

        m_PlayButton.SetActive(false);
        m_StopButton.SetActive(false);
    }

    void Update()
    {
        if(m_VideoPlayer.isPlaying)
        {
            m_FrameContainer.texture = m_VideoTexture;
            m_FrameContainer.color = Color.white;
        }
        else
        {
            m_FrameContainer.color = Color.black;
        }
    }

    public void Play()
    {
        if(m_VideoPlayer.clip)
        {
            m_VideoPlayer.Play();
            m_PlayButton.SetActive(false);
            m_StopButton.SetActive(true);
        }
    }

    public void Stop()
    {
        // Does nothing unless a clip is set and playing, so the buttons keep their state
        // otherwise.
        if(m_VideoPlayer.clip && m_VideoPlayer.isPlaying)
        {
            m_VideoPlayer.Stop();
            
            m_PlayButton.SetActive(true);
            m_StopButton.SetActive(false);
        }
    }

    void OnMovieFinished(VideoPlayer player)
    {
        Debug.Log("Event for movie end called");
        player.Stop();
    }

    /// <summary>
    /// On hover, shows Stop while playing and Play otherwise.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(m_VideoPlayer.isPlaying)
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

    public void OnPointerExit(PointerEventData eventData)
    {
        m_PlayButton.SetActive(false);
        m_StopButton.SetActive(false);
    }
}

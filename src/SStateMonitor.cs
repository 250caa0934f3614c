/*
 * Keeps a smoothed frame time and, in OnGUI, turns it into a current FPS and a slower long-run
 * average. When m_ShowFPS is set, a box shows both with the active quality level name. When the
 * "Quality.Auto" preference is nonzero, the long-run average steps quality down below 30 or up
 * above 58. A coroutine then blocks further changes for blockDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SStateMonitor : Singleton<SStateMonitor> 
{
    /// <summary>
    /// Exponential moving average of Time.deltaTime; it stays zero until the first Update, which
    /// lets OnGUI skip.
    /// </summary>
    float deltaTime = 0.0f;

    bool m_ShowFPS;
    bool m_AutoQuality;


    private GUIStyle currentStyle = null;

    private string qName;       // Quality Name    

    private int maxLevel;

    /// <summary>
    /// Starting at 100 keeps the first average above 58, so with auto quality on, the first pass
    /// raises the level.
    /// </summary>
    float basefps = 100f;

    float blockDelay = 10.0f;
    bool allowLevelChange = true;

    // Use this for initialization
    void Start () 
    {
        UpdateNames();
        m_AutoQuality = PlayerPrefs.GetInt("Quality.Auto",0)== 0 ? false : true;
    }

    // Update is called once per frame
    void Update () 
    {
        // Moves 10% toward the latest frame time each frame, e.g. from 0 toward 0.016 gives
        // 0.0016.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        // Re-read every frame, so a toggle in settings takes effect without a restart.
        m_AutoQuality = PlayerPrefs.GetInt("Quality.Auto", 0) == 0 ? false : true;
    }

    void InitStyles()
    {
        if (currentStyle == null)
        {
            currentStyle = new GUIStyle(GUI.skin.box);
            currentStyle.normal.background = MakeTex(2, 2, new Color(0f, 0f, 0f, 0.7f));
            currentStyle.normal.textColor = Color.red;
        }
    }

    private Texture2D MakeTex(int width, int height, Color col)
    {
        Color[] pix = new Color[width * height];

        for (int i = 0; i < pix.Length; i++)
            pix[i] = col;

        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();

        return result;
    }


    void OnGUI()
    {
        InitStyles();

        if (deltaTime == 0.0f)
            return;

        float fps = 1.0f / deltaTime;
        // Moves 1% toward the current FPS on each OnGUI call, and OnGUI can run several times per
        // frame.
        basefps = basefps * 0.99f + fps*0.01f;

        string text = string.Format("m({0:0.}),f({1:0.}) {2}", basefps, fps,qName);

        if (m_ShowFPS)
            GUI.Box(new Rect(00, 00, 200, 25), text, currentStyle);

        if (!m_AutoQuality)
            return;

        if (!allowLevelChange)
            return; ;

        // The two thresholds cannot both hold, so at most one level change happens per call.
        if (basefps < 30.0f)
        {
            allowLevelChange = false;
            QualitySettings.DecreaseLevel(true);
            UpdateNames();

            StartCoroutine( BlockDelay(blockDelay));
        }


        if (basefps > 58.0f)
        {
            allowLevelChange = false;
            QualitySettings.IncreaseLevel(true);
            UpdateNames();

            StartCoroutine(BlockDelay( blockDelay ));
        }
    }

    void UpdateNames()
 {
        string[] names = QualitySettings.names;
        // The current level indexes straight into the names array.
        qName = names[QualitySettings.GetQualityLevel()];
    }

    IEnumerator BlockDelay( float seconds )
    {
        // Waits one frame before the timed delay starts.
        yield return null;
        yield return new WaitForSeconds(seconds);

        allowLevelChange = true;
    }
}

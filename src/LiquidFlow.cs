using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obi;

/// <summary>
/// Class : LiquidFlow
/// <para> 액체 흐름 이펙트 처리 담당 </para> 
/// </summary>
public partial class LiquidFlow : MonoBehaviour
{
    private Color m_Color;
    bool m_Ready = false;
    bool m_SetColor = false;

    float m_TotalTime = 0;
    float m_StartLifeSpan = 0;
    float m_EndLifeSpan = 0;

    // Use this for initialization
    void Start()
    {

    }

    private void Update()
    {

        // Show only raises a flag, so several Show calls within one frame start a single run.
        if (m_Ready == true)
        {
            StartCoroutine(DoShow());
            m_Ready = false;
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// method : Init
    /// <para> m_TotalTime </para> 
    /// void : StartCoroutine 설정 
    /// </summary>
    public void Init(float startLifeSpan, float endLifeSpan, float totalTime)
    {
        m_StartLifeSpan = startLifeSpan;
        m_EndLifeSpan = endLifeSpan;
        m_TotalTime = totalTime;
    }

    /// <summary>
    /// method : SetColor
    /// <para> SetColor </para> 
    /// </summary>
    public void SetColor(bool enable, Color color)
    {
        m_SetColor = enable;
        m_Color = color;
    }

    /// <summary>
    /// method : Show
    /// <para> Show </para> 
    /// </summary>
    public void Show()
    {
        m_Ready = true;
    }
    /// <summary>
    /// method : Hide
    /// <para> Hide </para> 
    /// </summary>
    public void Hide()
    {
        // Only cancels a Show that Update has not yet picked up.
        m_Ready = false;
    }

    IEnumerator DoShow()
    {

        ObiEmitter m_Tmp = gameObject.GetComponent<ObiEmitter>();
        ObiParticleRenderer m_tmpRenderer = gameObject.GetComponent<ObiParticleRenderer>();
        m_Tmp.lifespan = m_StartLifeSpan;
        if (m_SetColor == true)
        {
            m_tmpRenderer.particleColor = m_Color;
        }
        else
        {
            m_tmpRenderer.particleColor = new Color(1, 1, 1, 1);
        }


        // Loaded from Resources on every run, so the asset must sit at this Resources path.
        m_Tmp.EmitterMaterial = Resources.Load<ObiEmitterMaterialFluid>("ObiEmitterMaterial/LowResolution");

        float t_time = 0;
        // A total time of 0 or less skips the fade and deactivates at once.
        while (t_time < m_TotalTime)
        {
            t_time += Time.deltaTime;
            // Lerp clamps t, so the last frame lands on m_EndLifeSpan. With start 2, end 0 and
            // total 4, the lifespan at 1 s is 1.5.
            m_Tmp.lifespan = Vector3.Lerp(new Vector3(m_StartLifeSpan, 0f, 0f), new Vector3(m_EndLifeSpan, 0f, 0f), t_time / m_TotalTime).x;
            yield return null;
        }

        gameObject.SetActive(false);

    }

}

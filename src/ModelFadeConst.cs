/*
 * Makes every material under this object see-through and controls its alpha. Start switches each
 * material to m_TransShader, or to the Standard shader's Transparent mode when no shader is set.
 * Setting Alpha, editing the inspector through OnValidate, or using the context menu writes
 * m_Alpha into each material's colour. This happens only in play mode, after Start has collected
 * the renderers.
 */
using UnityEngine;

public class ModelFadeConst : MonoBehaviour
{
    public string m_PartsName;
	public Shader m_TransShader;//빌딩의 머티리얼의 쉐이더를 수정해준다
	public StandardShaderUtils.BlendMode m_BlendMode;
	private Renderer[] m_Renderers;
	[Range(0,1)] public float m_Alpha = 1.0f;
    
    public float Alpha
    {
        get
        {
            return m_Alpha;
        }
        set
        {
            m_Alpha = value;
            SetTransparentAlpha(value);
        }
    }

	private void Start()
	{
        if (string.IsNullOrEmpty(m_PartsName))
            m_PartsName = gameObject.name;
		// Renderers are collected once here, so children added later are not affected by Alpha.
		m_Renderers = GetComponentsInChildren<Renderer>(); //랜더러를 가져온다. 
		for(int i=0; i<m_Renderers.Length;i++)
		{
			for(int j=0; j<m_Renderers[i].materials.Length; j++)
			{
				if (m_TransShader)
				{
					m_Renderers[i].materials[j].shader = m_TransShader;
				}
				else 
				{ 
					StandardShaderUtils.ChangeRenderMode(m_Renderers[i].materials[j], StandardShaderUtils.BlendMode.Transparent); //머티리얼의 쉐이더를 수정한다 
				}                                                    
			}
		}
	}
    
    /// <summary>
    /// On inspector edits before Start, or outside play mode, SetTransparentAlpha returns early, so
    /// moving the slider then changes nothing visible.
    /// </summary>
    private void OnValidate()
    {
        UpdateAlpha();
    }
    
    private void SetTransparentAlpha(float alpha)//빌딩의 알파 값을 바꿔준다
    {
        if (!Application.isPlaying)
            return;
        
        if (m_Renderers == null)
            return;
        
        m_Alpha = alpha;
        for (int i = 0; i < m_Renderers.Length; i++)
        {
            for (int j = 0; j < m_Renderers[i].materials.Length; j++)
            {
                Color color = m_Renderers[i].materials[j].color; //현재 빌딩의 칼라를 가져온다.
                color.a = alpha;
                // Without a custom shader, Transparent mode is applied again on every call before
                // the colour is written.
                if (m_TransShader == null)
                {
                    StandardShaderUtils.ChangeRenderMode(m_Renderers[i].materials[j], StandardShaderUtils.BlendMode.Transparent); //쉐이더를 바꿈
                }
                m_Renderers[i].materials[j].color = color; //빌딩의 칼라정보를 바꿔준다
            }
        }
    }
    
    /// <summary>
    /// Can also be run from the component's context menu.
    /// </summary>
    [ContextMenu("Update Alpha")]
    void UpdateAlpha()
    {
        SetTransparentAlpha(m_Alpha);
    }
}

/*
 * Fades an object chosen at runtime. SetGameObject records the object and its child renderers,
 * then SetTransparentAlpha switches each material to Fade mode and writes the alpha into its
 * colour.
 */
using UnityEngine;

public class ModelFader : MonoBehaviour
{
	private Renderer[] m_Renderers;
	private GameObject m_TargetObj;	
	[Range(0,1)] public float m_Alpha = 1.0f;

	void Start()
	{

	}

	public void SetGameObject(GameObject obj)
	{
		m_TargetObj = obj;
		m_Renderers = obj.GetComponentsInChildren<Renderer>();
	}

	 public void SetTransparentAlpha(float alpha)//빌딩의 알파 값을 바꿔준다
	 {
		if (!Application.isPlaying)
			return;

		m_Alpha = alpha;

		// The alpha is stored even with no target, but nothing is applied until SetGameObject has
		// been called.
		if (!m_TargetObj || m_Renderers == null)
			return;
		
	    for (int i = 0; i < m_Renderers.Length; i++)
	    {
	        for (int j = 0; j < m_Renderers[i].materials.Length; j++)
	        {
				StandardShaderUtils.ChangeRenderMode(m_Renderers[i].materials[j], StandardShaderUtils.BlendMode.Fade); 
	            
				// Materials without a _Color property still get Fade mode but keep their colour.
				if (!m_Renderers[i].materials[j].HasProperty("_Color"))
					continue;
				
				Color color = m_Renderers[i].materials[j].color; //현재 빌딩의 칼라를 가져온다.
	            color.a = alpha;

	            m_Renderers[i].materials[j].color = color; //빌딩의 칼라정보를 바꿔준다
	        }
	    }
	}
}

using UnityEngine;

public class WebGLDisable : MonoBehaviour {
    public GameObject m_AlternativeObject;

	void Start () {
#if UNITY_WEBPLAYER || UNITY_WEBGL
        if (m_AlternativeObject != null)
        {
            m_AlternativeObject.SetActive(true);
            gameObject.SetActive(false);
        }

#endif
    }
	

}

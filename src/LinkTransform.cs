using UnityEngine;

/// <summary>
/// Class : LinkTransform
/// <para> 위치 연결 </para> 
/// </summary>
public class LinkTransform : MonoBehaviour {
    /// <summary>
    /// transform : ParentTarget
    /// <para> 참조 parent Transform </para> 
    /// </summary>
    public Transform m_ParentTarget;
    /// <summary>
    /// LinkTransform : ChildTarget
    /// <para> 재귀적으로 호출할 LinkTransform </para> 
    /// </summary>
    public LinkTransform m_ChildTarget;
    /// <summary>
    /// Update also runs as Unity's own Update message, so the position snaps in the fixed, normal
    /// and late phases.
    /// </summary>
    private void FixedUpdate()
    {
        Update();
    }

    private void LateUpdate()
    {
        Update();
    }

    /// <summary>
    /// method : Update
    /// <para> 참조 위치를 따라가고 자식 LinkTransform을 갱신 </para> 
    /// </summary>
    private void Update()
    {
        if (m_ParentTarget)
        {
            transform.position = m_ParentTarget.position;
        }

        if(m_ChildTarget)
        {
            // The child follows right after this moves. The chain must end, since a loop recurses
            // without limit.
            m_ChildTarget.Update();
        }
    }

}

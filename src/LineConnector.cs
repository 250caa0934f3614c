using UnityEngine;

/// <summary>
/// Class : LineConnector
/// <para> 시각적 포인트들을 선으로 연결해주는 변수</para> 
/// </summary>
public class LineConnector : MonoBehaviour {

    /// <summary>
    /// Class : 선이 연결될 포인트의 목록
    /// <para> point </para> 
    /// </summary>
    public Transform[] m_Points;
    /// <summary>
    /// LineRenderer : m_TargetLineRenderer
    /// <para> (선을 그려줄) 렌더러 타겟 </para> 
    /// </summary> 
    public LineRenderer m_TargetLineRenderer;

    [Header("[LineRenderer 설정 정보]")]
    /// <summary>
    /// float : m_LineWidth
    /// <para> LineRenderer의 두께설정 </para> 
    /// </summary> 
    public float m_LineWidth = 0.02f;
    /// <summary>
    /// Color : m_LineColor
    /// <para> LineRenderer의 Color 설정 </para> 
    /// </summary> 
    public Color m_LineColor = Color.white;

    /// <summary>
    /// Material : m_NormalMaterial
    /// <para> m_TargetLineRenderer의 머터리얼과 동일한 프로퍼티 값을 자동으로 채웁니다. </para> 
    /// </summary>
    [ReadOnly(false)]
    public Material m_NormalMaterial;
    /// <summary>
    /// Material : m_VisibleMaterial
    /// <para> 선이 항상 보이도록 설정하는 머터리얼</para> 
    /// </summary>
    public Material m_VisibleMaterial;

    /// <summary>
    /// bool : m_RuntimeUpdate
    /// <para> 실시간 Update 처리 여부 </para> 
    /// </summary> 
    public bool m_RuntimeUpdate = false;

    /// <summary>
    /// bool : m_ShowAlways
    /// <para> 항상 보이는 선으로 그릴건지 여부 </para> 
    /// </summary> 
    public bool m_ShowAlways = false;
    /// <summary>
    /// method : Start
    /// <para> Start </para> 
    /// </summary>
    /// 
    void Start () {


        //렌더러가 지정되지 않았으면 스스로 렌더러를 찾는다.
        if (m_TargetLineRenderer == false)
        {
            // Falls back to a LineRenderer on the same GameObject when none is assigned.
            m_TargetLineRenderer = GetComponent<LineRenderer>();
        }

        if (m_TargetLineRenderer)
        {
            // Keeps the renderer's starting material so m_ShowAlways can switch back to it.
            m_NormalMaterial = m_TargetLineRenderer.material;
        }

        UpdateLinePoint();
    }
	
	// Update is called once per frame
	void Update () {

        // With this off, the line is set at Start and on explicit calls, so moved points won't
        // show.
        if (m_RuntimeUpdate)
        {
            UpdateLinePoint();
        }
	}

    /// <summary>
    /// method : UpdateLinePoint
    /// <para> 갱신된 목록의 정보를 이용하여 pointCount를 수정하고, 지정된 transform의 위치로 
    /// line의 Position들을 설정해줍니다.
    /// </para>
    /// </summary> 
    public void UpdateLinePoint()
    {
        // Needs at least two points and a renderer.
        if (m_Points.Length < 2 || !m_TargetLineRenderer)
            return;

        // Positions come from Transform.position in world coordinates, so this must stay true.
        m_TargetLineRenderer.useWorldSpace = true;

        //렌더러의 선 간격 설정
        m_TargetLineRenderer.startWidth = m_LineWidth;
        m_TargetLineRenderer.endWidth = m_LineWidth;
        m_TargetLineRenderer.startColor = m_LineColor;
        m_TargetLineRenderer.endColor = m_LineColor;

        //렌더러 Count 수정
        m_TargetLineRenderer.positionCount = m_Points.Length;
        Vector3[] posParam = new Vector3[m_Points.Length];
        for (int i = 0; i < m_Points.Length; ++i)
        {
            posParam[i] = m_Points[i].position;
        }

        m_TargetLineRenderer.SetPositions(posParam);

        //항상 보이기 여부에 따른 머터리얼 설정
        if (m_NormalMaterial && m_VisibleMaterial)
        {
            // Swaps only when both materials exist; otherwise the current material stays.
            m_TargetLineRenderer.material = (m_ShowAlways) ? m_VisibleMaterial : m_NormalMaterial;
        }

    }

    [ContextMenu("위치반영")]
    void UpdatePosition()
    {
        if (m_Points.Length < 2 || !m_TargetLineRenderer)
            return;

        m_TargetLineRenderer.useWorldSpace = true;

        //렌더러의 선 간격 설정
        m_TargetLineRenderer.startWidth = m_LineWidth;
        m_TargetLineRenderer.endWidth = m_LineWidth;
        m_TargetLineRenderer.startColor = m_LineColor;
        m_TargetLineRenderer.endColor = m_LineColor;

        //렌더러 Count 수정
        m_TargetLineRenderer.positionCount = m_Points.Length;
        Vector3[] posParam = new Vector3[m_Points.Length];
        for (int i = 0; i < m_Points.Length; ++i)
        {
            posParam[i] = m_Points[i].position;
        }

        m_TargetLineRenderer.SetPositions(posParam);
    }
}

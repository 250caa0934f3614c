using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Practice results panel. OpenPanel lists one PracticeItem row per proctor under GProctor with
/// its passed rows and score; a row's details button calls ShowDetails, which lists that proctor's
/// checklist rows through ProctorBase.UpdateDetailsTo.
/// </summary>
public class UIRatingPanel : MonoBehaviour
{
    [Header("[결과 요약]")]
    public Transform m_ItemContent;         // 요약 행의 부모
    public GameObject m_ItemTemplate;       // PracticeItem을 가진 비활성 행
    public Text m_TotalScore;

    [Header("[세부사항]")]
    public GameObject m_DetailsPanel;
    public Text m_DetailsTitle;
    public Transform m_DetailContent;       // 세부 행의 부모
    public GameObject m_DetailTemplate;     // PracticeDetailItem을 가진 비활성 행

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        if (m_DetailsPanel)
            m_DetailsPanel.SetActive(false);

        ClearRows(m_ItemContent, m_ItemTemplate);

        int score = 0, perfectScore = 0;
        if (GProctor.Exist)
        {
            foreach (ProctorBase proctor in GProctor.G.m_Protors)
            {
                AddItem(proctor);
                score += proctor.Score;
                perfectScore += proctor.PerfectScore;
            }
        }

        if (m_TotalScore)
            m_TotalScore.text = score + " / " + perfectScore;
    }

    public void ShowDetails(EProctor proctorType)
    {
        ProctorBase proctor = GProctor.Exist ? GProctor.G.FindProctor(proctorType) : null;
        if (proctor == null)
            return;

        m_DetailsPanel.SetActive(true);
        if (m_DetailsTitle)
            m_DetailsTitle.text = proctor.ProctorTitle;

        ClearRows(m_DetailContent, m_DetailTemplate);
        proctor.UpdateDetailsTo(m_DetailContent, m_DetailTemplate);
    }

    /// <summary>
    /// Status reads "-" until a row is rated, "성공" when every row passed and "실패" otherwise.
    /// </summary>
    private void AddItem(ProctorBase proctor)
    {
        int passed = 0, rated = 0;
        foreach (ProctorItem item in proctor.ProctorItems)
        {
            if (string.IsNullOrEmpty(item.Status))
                continue;
            rated++;
            if (item.Status == "성공")
                passed++;
        }

        GameObject newItem = GameObject.Instantiate(m_ItemTemplate, m_ItemContent);
        PracticeItem row = newItem.GetComponent<PracticeItem>();
        row.m_ConnectedProctor = proctor.ProctorType;
        row.m_Panel = this;
        row.m_Title.text = proctor.ProctorTitle;
        row.m_Count.text = passed + " / " + proctor.ProctorItems.Length;
        row.m_Score.text = proctor.Score + " / " + proctor.PerfectScore;

        if (rated == 0)
        {
            row.m_Status.text = "-";
        }
        else
        {
            bool success = passed == proctor.ProctorItems.Length;
            row.m_Status.text = success ? "성공" : "실패";
            row.m_Status.color = success ? Color.green : Color.red;
        }
        newItem.SetActive(true);
    }

    /// <summary>
    /// Removes the rows made by an earlier opening; the template may sit under the same parent
    /// and stays.
    /// </summary>
    private void ClearRows(Transform content, GameObject template)
    {
        foreach (Transform child in content)
        {
            if (child.gameObject != template)
                Destroy(child.gameObject);
        }
    }
}

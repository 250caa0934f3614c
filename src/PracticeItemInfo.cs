/*
 * UI row components for practice results, holding text fields for title, count and status.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticeDetailItem : MonoBehaviour
{
    public Text m_Title;
    public Text m_Status;
    public Text m_Count;
    public ProctorItem m_ProctorItem;
}

public class PracticeItem : MonoBehaviour
{
    public EProctor m_ConnectedProctor;
    public Text m_Title;
    public Text m_Count;
    public Text m_Score;
    public Text m_Status;
    public UIRatingPanel m_Panel;

    /// <summary>
    /// Shows details for the connected proctor; without an assigned panel the click does nothing.
    /// </summary>
    public void OnDetails()
    {
        if (m_Panel)
        {
            m_Panel.ShowDetails(m_ConnectedProctor);
        }
    }
}

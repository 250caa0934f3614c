/*
 * Chooses one proctor among the ProctorBase components under this object by its EProctor type and
 * drives its rating through a practice. Starting resets and then starts rating. Ending either
 * finishes at once or first asks the trainee to confirm skipping unmet goals, then ends rating and
 * moves the story on.
 */
using UnityEngine;

public class GProctor : SingleSceneObject<GProctor>
{
    public ProctorBase[] m_Protors;

    public ProctorBase m_CurrentProctor;

    void Start()
    {
        // Called without includeInactive, so proctors on children that are inactive at Start are
        // never found.
        m_Protors = GetComponentsInChildren<ProctorBase>();
    }

    public ProctorBase FindProctor(EProctor proctor)
    {
        foreach (var obj in m_Protors)
        {
            if (obj.ProctorType == proctor)
                return obj;
        }

        return null;
    }

    public void SetProtor(EProctor proctor)
    {
        m_CurrentProctor = FindProctor(proctor);
    }

    public void StartPractice()
    {
        // Unity's bool check on an Object is false for null or destroyed, so with no proctor set
        // or found, starting and ending do nothing.
        if (!m_CurrentProctor) return;

        m_CurrentProctor.ResetStatus();
        m_CurrentProctor.StartRating();
    }

    public void EndPractice()
    {
        if (!m_CurrentProctor) return;

        if (m_CurrentProctor.CheckRating())
        {
            DonePractice();
        }
        else
        {
            string confirmText = "완료하지 않은 실습목표가 있습니다. 건너뛰고 다음 실습을 진행하시겠습니까?";
            // DonePractice runs only if the trainee confirms; the null second action means
            // declining leaves the practice open.
            SingleSceneObject<UserConfirmPopupControl>.G.RequestConfirm(confirmText, DonePractice, null);
        }
    }

    void DonePractice()
    {
        m_CurrentProctor.EndRating();

        SingleSceneObject<GStoryteller>.G.StoryNext();
    }
}

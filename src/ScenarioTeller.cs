/*
 * Drives one scenario's take shots one at a time. Expand builds a child GameObject with a
 * StoryTakeShotTeller for each entry in ShotTimeline, LinkToData forwards linking to those
 * tellers, and StartTelling starts the first. Each teller's completion comes back through
 * OnTakeShotCompleted, which advances the index through the ActiveTakeShot setter. Stepping past
 * the last shot marks the scenario done and notifies m_StoryboardTeller. Expand must run before
 * LinkToData and StartTelling, since both walk m_StoryTakeShotTeller.
 */
using UnityEngine;
using StoryMaker;

public class ScenarioTeller : MonoBehaviour
{
    [Header("[시나리오]")]
    public Scenario m_Scenario;

    [Header("[상위 스토리보드]")]
    public StoryboardTeller m_StoryboardTeller;

    [Header("[하위 테이크샷]")]
    public StoryTakeShotTeller[] m_StoryTakeShotTeller;

    [Header("[Telling Status]")]
    [ReadOnly(false)]
    public StoryTakeShotTeller m_ActiveStoryTakeShotTeller;
    /// <summary>
    /// Once StopTelling sets this, take-shot completion reports are ignored; this class never sets
    /// it back to false.
    /// </summary>
    public bool m_StopTelling = false;

    [ReadOnly(false)]
    public int m_ActiveTakeShot = -1;            // Timeline 구조라서 한번에 하나만 ScreenPlay 진행함.
    /// <summary>
    /// Set only by the ActiveTakeShot setter and never cleared in this class, so a finished
    /// scenario stays finished.
    /// </summary>
    private bool m_ScenarioDone = false;
    public bool IsScenarioCompleted
    {
        get { return m_ScenarioDone; }
    }

    private void Log(string log)
    {
    }

    public int ActiveTakeShot
    {
        get
        {
            return m_ActiveTakeShot;
        }

        // Any index at or past the end, or a missing or empty teller array, ends the scenario and
        // clears the active teller. For example, with 3 shots at index 2, adding 1 gives 3, so the
        // index becomes -1 and done is set. A negative index with a non-empty array only clears
        // the active teller.
        private set
        {
            if (m_StoryTakeShotTeller == null || m_StoryTakeShotTeller.Length < 1 || m_StoryTakeShotTeller.Length <= value)
            {
                m_ScenarioDone = true;
                m_ActiveTakeShot = -1;
                m_ActiveStoryTakeShotTeller = null;
            }
            else
            {
                m_ActiveTakeShot = value;
                m_ActiveStoryTakeShotTeller = (value < 0) ? null : m_StoryTakeShotTeller[value];
            }
        }
    }

    public void Expand()
    {
        // Without scenario data nothing is built and the previous teller array is kept.
        if (m_Scenario == null)
        {
            return;
        }

        // StoryTakeShotTeller 생성
        if (m_Scenario.ShotTimeline != null)
        {
            // The teller array is sized to ShotTimeline, and the children sit under one new
            // "ShotTimeline" object, each named index, dash, shot Name. A null ShotTimeline leaves
            // the array null, which LinkToData skips and the ActiveTakeShot setter treats as no
            // shots.
            m_StoryTakeShotTeller = new StoryTakeShotTeller[m_Scenario.ShotTimeline.Length];

            int i = 0;
            var shotObjects = new GameObject("ShotTimeline");
            shotObjects.transform.SetParent(this.transform);

            foreach (StoryTakeShot shot in m_Scenario.ShotTimeline)
            {
                // Game Shot 생성
                var shotObject = new GameObject(i + "-" + shot.Name);
                shotObject.transform.SetParent(shotObjects.transform);

                // StoryTakeShotTeller 생성
                StoryTakeShotTeller tst = shotObject.transform.GetOrAddComponent<StoryTakeShotTeller>();
                // Shot data and the owning teller are assigned before the child's own Expand call.
                tst.m_StoryTakeShot = shot;
                tst.m_ScenarioTeller = this;
                tst.Expand();

                m_StoryTakeShotTeller[i] = tst;
                i++;
            }
        }
        else
        {
            m_StoryTakeShotTeller = null;
        }
    }

    // Link to the data object
    public void LinkToData()
    {
        if (m_Scenario == null)
        {
            return;
        }

        if (m_StoryTakeShotTeller == null)
        {
            return;
        }

        // ScreenphTimlineTell 객체 연결
        foreach (StoryTakeShotTeller tst in m_StoryTakeShotTeller)
        {
            tst.LinkToData();
        }
    }

    public void StartTelling()
    {
        // 가동되고 있지 않을 때는 첫번째 ScreenPlayTell 재생
        if (!IsScenarioCompleted && ActiveTakeShot < 0)
        {
            // Only a scenario that is not yet running is moved to shot 0. With an empty timeline
            // this assignment already marks it done, so RunTakeShot(0) below reports completion at
            // once. A completed scenario reports completion again.
            ActiveTakeShot = 0;
        }


        Log("SCENARIO - StartTelling - " + m_Scenario.Name);

        RunTakeShot(0);
    }

    /// <summary>
    /// next is 0 to start the current shot and 1 to advance; the setter decides whether the
    /// scenario has ended.
    /// </summary>
    private void RunTakeShot(int next)
    {
        ActiveTakeShot += next; // 현재 재생되고 있는 ScreenPlay 위치 이동

        // 스크린 플레이가 마무리되었으므로 종료
        if (IsScenarioCompleted)
        {
            OnScenarioCompleted();
            return;
        }

        // Scenario 실행
        m_ActiveStoryTakeShotTeller.StartTelling();

    }

    public void OnTakeShotCompleted(StoryTakeShotTeller takeShotTeller)
    {
        if (m_StopTelling)
        {
            return;
        }

        // Reports from a teller that is not the active one are ignored, so a late or duplicate
        // callback cannot skip a shot.
        if (m_ActiveStoryTakeShotTeller == takeShotTeller)
        {
            RunTakeShot(1);
        }
    }


    private void OnScenarioCompleted()
    {
        Log("SCENARIO - OnScenarioCompleted - " + m_Scenario.Name);

        // m_StoryboardTeller must be assigned, since completion is handed to it directly.
        m_StoryboardTeller.OnScenarioCompleted(this);
    }


    public void StopTelling()
    {
        Log("" + GetType().Name + " - StopTelling");

        // The flag is set before the active teller is stopped, so a completion reported while
        // stopping is ignored and no next shot starts.
        m_StopTelling = true;
        if (m_ActiveStoryTakeShotTeller)
            m_ActiveStoryTakeShotTeller.StopTelling();
    }
}

/*
 * Plays a storyboard's scenarios one after another and fires a UnityEvent when the list runs out.
 * Expand builds a child ScenarioTeller for each regular and each NG scenario, and LinkToData
 * subscribes both sets. StartTelling registers the completion listener and starts index 0. Each
 * child reports back through OnScenarioCompleted, which advances only for the active teller until
 * StopTelling sets the stopped flag.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class StoryboardTeller : MonoBehaviour
{
	[ReadOnly(false)]
	[Header("[Telling Status]")]
	public ScenarioTeller m_ActiveScenarioTeller;
	[ReadOnly(false)]
	public int m_ActiveScenario = -1;

	public UnityEvent m_OnStorybardCompleted;

	[Header("[스토리보드]")]
	public Storyboard m_Storyboard;

	[Header("[하위 시나리오]")]
	public ScenarioTeller[] m_ScenarioTeller;
	/// <summary>
	/// Built and linked like m_ScenarioTeller, but the ActiveScenario index only ever refers to
	/// m_ScenarioTeller.
	/// </summary>
	public ScenarioTeller[] m_NGScenarioTeller;

	public bool m_bStopped;

	bool m_StorybaordDone;

	public bool IsStoryboardCompleted { get { return m_StorybaordDone; } }

	public int ActiveScenario
	{
		get
		{
			return m_ActiveScenario;
		}
		private set
		{
			// With three scenarios, advancing from index 2 gives 3, and Length 3 <= 3 marks the
			// storyboard done with index -1. A null or empty list is done at once.
			if (m_ScenarioTeller == null || m_ScenarioTeller.Length < 1 || m_ScenarioTeller.Length <= value)
			{
				m_StorybaordDone = true;
				m_ActiveScenario = -1;

				m_ActiveScenarioTeller = null;
				return;
			}

			m_ActiveScenario = value;

			m_ActiveScenarioTeller = value < 0 ? null : m_ScenarioTeller[value];
		}
	}

	private void Log(string log)
	{
	}

	public void Expand()
	{
		if (m_Storyboard == null)
		{
			return;
		}

		if (m_Storyboard.Scenarios != null)
		{
			m_ScenarioTeller = new ScenarioTeller[m_Storyboard.Scenarios.Length];
			int i = 0;
			var scenarios = new GameObject("Scenarios");
			scenarios.transform.SetParent(transform);

			foreach (var item in m_Storyboard.Scenarios)
			{
				var objScenario = new GameObject(i + "-" + item.Name);
				objScenario.transform.SetParent(scenarios.transform);

				var scenario = objScenario.transform.GetOrAddComponent<ScenarioTeller>();
				scenario.m_Scenario = item;
				scenario.m_StoryboardTeller = this;
				scenario.Expand();

				m_ScenarioTeller[i] = scenario;
				i++;
			}
		}
		else
		{
			m_ScenarioTeller = null;
		}

		if (m_Storyboard.NGScenarios != null)
		{
			m_NGScenarioTeller = new ScenarioTeller[m_Storyboard.NGScenarios.Length];
			int i = 0;
			var scenarios = new GameObject("NGScenarios");
			scenarios.transform.SetParent(transform);

			foreach (var item in m_Storyboard.NGScenarios)
			{
				var objScenario = new GameObject(i + "-" + item.Name);
				objScenario.transform.SetParent(scenarios.transform);

				var scenario = objScenario.transform.GetOrAddComponent<ScenarioTeller>();
				scenario.m_Scenario = item;
				scenario.m_StoryboardTeller = this;
				scenario.Expand();

				m_NGScenarioTeller[i] = scenario;
				i++;
			}
		}
		else
		{
			m_NGScenarioTeller = null;
		}
	}

	public void LinkToData()
	{
		if (m_ScenarioTeller != null)
		{
			foreach (var item in m_ScenarioTeller)
			{
				item.LinkToData();
			}
		}
		if(m_NGScenarioTeller != null)
		{
			foreach (var item in m_NGScenarioTeller)
			{
				item.LinkToData();
			}
		}
	}

	public void StartTelling(UnityAction onCompleted)
	{
		if (m_OnStorybardCompleted == null)
			m_OnStorybardCompleted = new UnityEvent();

		// Every call adds another listener, so listeners from earlier calls also fire when the
		// storyboard completes.
		m_OnStorybardCompleted.AddListener(onCompleted);

		if (!IsStoryboardCompleted && ActiveScenario < 0)
		{
			ActiveScenario = 0;
		}
		Log("STORYBOARD - StartTelling - [" + m_Storyboard.Name + "] " + m_Storyboard.Title);
		// RunScenario(0) starts the current index. If the storyboard was already done, it goes
		// straight to the completion event.
		RunScenario(0);
	}

	public void StopTelling(UnityAction onCompleted)
	{
		// The callback runs right after the active scenario is told to stop, in the same call.
		StopTelling();
		if (onCompleted != null)
			onCompleted();
	}

	private void RunScenario(int next)
	{
		ActiveScenario += next;

		if (IsStoryboardCompleted)
		{
			OnStoryboardCompleted();
		}
		else
		{
			m_ActiveScenarioTeller.StartTelling();
		}
	}

	public void OnScenarioCompleted(ScenarioTeller scenarioTeller)
	{
		// ! 스토리가 강제로 종료되면 더 이상 아무런 이벤트도 생성하지 않는다
		if (m_bStopped)
			return;

		// Stale reports from a scenario that is no longer active are dropped.
		if (m_ActiveScenarioTeller == scenarioTeller)
		{
			RunScenario(1);
		}
	}

	private void OnStoryboardCompleted()
	{
		Log($"STORYBOARD - OnStoryboardCompleted - [" + m_Storyboard.Name + "] " + m_Storyboard.Title);

		if (m_OnStorybardCompleted != null)
			m_OnStorybardCompleted.Invoke();
	}

	private void StopTelling()
	{
		Log($"{GetType().Name} - StopTelling");

		m_bStopped = true;

		// Only the active scenario is stopped; m_bStopped keeps later reports from advancing the
		// index.
		if (m_ActiveScenarioTeller)
			m_ActiveScenarioTeller.StopTelling();
	}
}

/*
 * Runs one take shot as three independent tracks (screen plays, story scripts and play actors),
 * each playing its tellers one after another. Expand builds a child teller for each data entry,
 * LinkToData hooks their condition events, and StartTelling starts index 0 of every track at once.
 * When a child reports through OnDoneAction, the matching track advances. A track whose index runs
 * past its array is marked done, and once all three are done the scenario teller is told exactly
 * once. StopTelling halts only the currently active child of each track.
 */
using StoryMaker;
using System;
using UnityEngine;

public class StoryTakeShotTeller : MonoBehaviour
{
	[Header("Telling Status")]
	[ReadOnly(false)]
	public StoryScreenPlayTeller m_ActiveStoryScreenPlayTeller;
	[ReadOnly(false)]
	public StoryScriptTeller m_ActiveStoryScriptTeller;
	[ReadOnly(false)]
	public StoryPlayActorTeller m_ActiveStoryPlayActorTeller;

	[Header("[테이크샷]")]
	public StoryTakeShot m_StoryTakeShot;

	[Header("[상위 시나리오]")]
	public ScenarioTeller m_ScenarioTeller;

	[Header("[하위 액션]")]
	public StoryScreenPlayTeller[] m_StoryScreenPlayTeller;
	public StoryScriptTeller[] m_StoryScriptTeller;
	public StoryPlayActorTeller[] m_StoryPlayActorTeller;

	/// <summary>
	/// Set by StopTelling. Afterwards OnDoneAction ignores every child report, so no track
	/// advances.
	/// </summary>
	public bool m_bStopTelling;

	/// <summary>
	/// Per-track done flags, set only when an Active* setter gets an index past the end of its
	/// array or finds no tellers. Nothing here clears them.
	/// </summary>
	bool m_ScreenPlayDone;
	bool m_StoryScriptsDone;
	bool m_PlayActorDone;
	bool m_TakeShotCompletedSent;

	[ReadOnly(false)]
	public int m_ActiveScreenPlay = -1;
	[ReadOnly(false)]
	public int m_ActiveStoryScript = -1;
	[ReadOnly(false)]
	public int m_ActivePlayActor = -1;

	public bool IsScreenPlayCompleted { get { return m_ScreenPlayDone; } }
	public bool IsStoryScriptCompleted { get { return m_StoryScriptsDone; } }
	public bool IsPlayActorCompleted { get { return m_PlayActorDone; } }
	public bool IsTakeShotCompleted { get { return IsScreenPlayCompleted && IsStoryScriptCompleted && IsPlayActorCompleted; } }

	public int ActiveScreenPlay
	{
		get
		{
			return m_ActiveScreenPlay;
		}
		private set
		{
			// With two screen-play tellers, value 2 gives Length 2 <= 2, so the track is marked
			// done with index -1 and no active teller. A null or empty array marks it done for any
			// value.
			if (m_StoryScreenPlayTeller == null || m_StoryScreenPlayTeller.Length <= value || m_StoryScreenPlayTeller.Length < 1)
			{
				m_ScreenPlayDone = true;
				m_ActiveScreenPlay = -1;

				m_ActiveStoryScreenPlayTeller = null;
				return;
			}

			m_ActiveScreenPlay = value;

			m_ActiveStoryScreenPlayTeller = value < 0 ? null : m_StoryScreenPlayTeller[value];
		}
	}
	public int ActiveStoryScript
	{
		get
		{
			return m_ActiveStoryScript;
		}
		private set
		{
			if (m_StoryScriptTeller == null || m_StoryScriptTeller.Length < 1 || m_StoryScriptTeller.Length <= value)
			{
				m_StoryScriptsDone = true;
				m_ActiveStoryScript = -1;

				m_ActiveStoryScriptTeller = null;
				return;
			}

			m_ActiveStoryScript = value;

			m_ActiveStoryScriptTeller = value < 0 ? null : m_StoryScriptTeller[value];
		}
	}
	public int ActivePlayActor
	{
		get
		{
			return m_ActivePlayActor;
		}
		private set
		{
			if (m_StoryPlayActorTeller == null || m_StoryPlayActorTeller.Length < 1 || m_StoryPlayActorTeller.Length <= value)
			{
				m_PlayActorDone = true;
				m_ActivePlayActor = -1;

				m_ActiveStoryPlayActorTeller = null;
				return;
			}

			m_ActivePlayActor = value;

			m_ActiveStoryPlayActorTeller = value < 0 ? null : m_StoryPlayActorTeller[value];
		}
	}

	private void Log(string log)
	{
	}

	public void Expand()
	{
		if (m_StoryTakeShot == null)
		{
			return;
		}

		// The three tracks are rebuilt from m_StoryTakeShot, replacing any arrays assigned in the
		// inspector. A null source list leaves that array null, which the Active* setters treat as
		// an already finished track.
		ExpandScreenPlay();
		ExpandStoryScript();
		ExpandPlayActors();
	}

	private void ExpandScreenPlay()
	{
		if (m_StoryTakeShot.ScreenPlays != null)
		{
			m_StoryScreenPlayTeller = new StoryScreenPlayTeller[m_StoryTakeShot.ScreenPlays.Length];
			int i = 0;
			var screenPlays = new GameObject("ScreenPlays");
			screenPlays.transform.SetParent(transform);

			foreach (var item in m_StoryTakeShot.ScreenPlays)
			{
				// Each child object is named by its index and action name under a group object. It
				// gets a back-reference to this teller so its completion reaches OnDoneAction.
				var objScreenPlay = new GameObject(i + "-" + item.Name);
				objScreenPlay.transform.SetParent(screenPlays.transform);

				var screenPlayTeller = objScreenPlay.transform.GetOrAddComponent<StoryScreenPlayTeller>();
				screenPlayTeller.m_StoryScreenPlay = item;
				screenPlayTeller.m_StoryTakeShotTeller = this;
				screenPlayTeller.Expand();

				m_StoryScreenPlayTeller[i] = screenPlayTeller;
				i++;
			}
		}
		else
		{
			m_StoryScreenPlayTeller = null;
		}
	}

	private void ExpandStoryScript()
	{
		if (m_StoryTakeShot.StoryScripts != null)
		{
			m_StoryScriptTeller = new StoryScriptTeller[m_StoryTakeShot.StoryScripts.Length];
			int i = 0;
			var storyScripts = new GameObject("StoryScripts");
			storyScripts.transform.SetParent(transform);

			foreach (var item in m_StoryTakeShot.StoryScripts)
			{
				var objStoryScript = new GameObject($"{i}-{item.Name}");
				objStoryScript.transform.SetParent(storyScripts.transform);
				
				var storyScriptTeller = objStoryScript.transform.GetOrAddComponent<StoryScriptTeller>();
				storyScriptTeller.m_StoryScript = item;
				storyScriptTeller.m_StoryTakeShotTeller = this;
				storyScriptTeller.Expand();

				m_StoryScriptTeller[i] = storyScriptTeller;
				i++;
			}
		}
		else
		{
			m_StoryScriptTeller = null;
		}
	}

	private void ExpandPlayActors()
	{
		if (m_StoryTakeShot.PlayActors != null)
		{
			m_StoryPlayActorTeller = new StoryPlayActorTeller[m_StoryTakeShot.PlayActors.Length];
			int i = 0;
			var playActors = new GameObject("PlayActors");
			playActors.transform.SetParent(transform);

			foreach (var item in m_StoryTakeShot.PlayActors)
			{
				var objPlayActor = new GameObject(i + "-" + item.Name);
				objPlayActor.transform.SetParent(playActors.transform);

				var playActorTeller = objPlayActor.transform.GetOrAddComponent<StoryPlayActorTeller>();
				playActorTeller.m_StoryPlayActor = item;
				playActorTeller.m_StoryTakeShotTeller = this;
				playActorTeller.Expand();

				m_StoryPlayActorTeller[i] = playActorTeller;
				i++;
			}
		}
		else
		{
			m_StoryPlayActorTeller = null;
		}
	}

	/// <summary>
	/// Subscribes the tellers currently held in the three arrays, so tellers created by a later
	/// Expand are not linked.
	/// </summary>
	public void LinkToData()
	{
		if (m_StoryScreenPlayTeller != null)
		{
			foreach (var item in m_StoryScreenPlayTeller)
			{
				item.LinkToData();
			}
		}
		if (m_StoryScriptTeller != null)
		{
			foreach (var item in m_StoryScriptTeller)
			{
				item.LinkToData();
			}
		}
		if (m_StoryPlayActorTeller != null)
		{
			foreach (var item in m_StoryPlayActorTeller)
			{
				item.LinkToData();
			}
		}
	}

	public void StartTelling()
	{
		Log("TAKESHOT - StartTelling - " + m_StoryTakeShot.Name);

		// Only a track that is not yet done and has no index is set to 0. RunScreenPlay(0) below
		// then starts it without moving the index.
		if (!IsScreenPlayCompleted && ActiveScreenPlay < 0)
		{
			ActiveScreenPlay = 0;
		}

		if (!IsStoryScriptCompleted && ActiveStoryScript < 0)
		{
			ActiveStoryScript = 0;
		}

		if (!IsPlayActorCompleted && ActivePlayActor < 0)
		{
			ActivePlayActor = 0;
		}

		// The tracks start one after another in this call. An empty track reports completion at
		// once, and OnTakeShotCompleted waits until the other two are done.
		RunScreenPlay(0);
		RunStoryScript(0);
		RunPlayActor(0);
	}

	private void RunScreenPlay(int next)
	{
		// next is 0 to start the current teller or 1 to advance after it finished. Past the last
		// teller, the setter marks the track done instead of starting anything.
		ActiveScreenPlay = ActiveScreenPlay + next;

		if (IsScreenPlayCompleted)
		{
			OnTakeShotCompleted();
		}
		else
		{
			m_ActiveStoryScreenPlayTeller.StartTelling();
		}
	}

	private void RunStoryScript(int next)
	{
		ActiveStoryScript = ActiveStoryScript + next;

		if (IsStoryScriptCompleted)
		{
			OnTakeShotCompleted();
		}
		else
		{
			m_ActiveStoryScriptTeller.StartTelling();
		}
	}

	private void RunPlayActor(int next)
	{
		ActivePlayActor = ActivePlayActor + next;

		if (IsPlayActorCompleted)
		{
			OnTakeShotCompleted();
		}
		else
		{
			m_ActiveStoryPlayActorTeller.StartTelling();
		}
	}

	private void OnDoneScreenPlay(StoryScreenPlayTeller screenPlayTeller)
	{
		// Reports from a teller that is no longer active are ignored, so a late or repeated DONE
		// cannot skip a teller.
		if (m_ActiveStoryScreenPlayTeller == screenPlayTeller)
		{
			RunScreenPlay(1);
		}
	}

	private void OnDoneStoryScript(StoryScriptTeller storyScriptTeller)
	{
		if (m_ActiveStoryScriptTeller == storyScriptTeller)
		{
			RunStoryScript(1);
		}
	}

	private void OnDonePlayActor(StoryPlayActorTeller storyPlayActorTeller)
	{
		if (m_ActiveStoryPlayActorTeller == storyPlayActorTeller)
		{
			RunPlayActor(1);
		}
	}

	public void OnDoneAction(StoryActionBaseTeller teller)
	{
		if (m_bStopTelling)
		{
			return;
		}

		// Dispatches by the concrete teller type; each type belongs to exactly one track.
		if (teller is StoryScreenPlayTeller)
		{
			OnDoneScreenPlay(teller as StoryScreenPlayTeller);
		}
		else
		if (teller is StoryScriptTeller)
		{
			OnDoneStoryScript(teller as StoryScriptTeller);
		}
		else
		if (teller is StoryPlayActorTeller)
		{
			OnDonePlayActor(teller as StoryPlayActorTeller);
		}
		else
		{
			Log("TAKESHOT - Unknwon Action type");
		}
	}

	/// <summary>
	/// Each track calls this when it runs out. Only the first call that finds all three tracks done
	/// reaches the scenario.
	/// </summary>
	private void OnTakeShotCompleted()
	{
		if (!IsTakeShotCompleted || m_TakeShotCompletedSent)
		{
			return;
		}
		// Set before notifying, so a re-entrant call during the scenario callback also returns
		// early.
		m_TakeShotCompletedSent = true;
		Log($"TAKESHOT - OnTakeShotCompleted - " + m_StoryTakeShot.Name);

		m_ScenarioTeller.OnTakeShotCompleted(this);
	}

	public void StopTelling()
	{
		Log($"{GetType().Name} - StopTelling");

		// Only the active teller of each track is stopped; the earlier ones have finished and the
		// later ones have not started.
		m_bStopTelling = true;

		if (m_ActiveStoryScreenPlayTeller)
			m_ActiveStoryScreenPlayTeller.StopTelling();

		if (m_ActiveStoryScriptTeller)
			m_ActiveStoryScriptTeller.StopTelling();

		if (m_ActiveStoryPlayActorTeller)
			m_ActiveStoryPlayActorTeller.StopTelling();
	}
}

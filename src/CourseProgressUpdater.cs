/*
 * Shows the learner's position across all main stories of the active content story as a slider
 * value from 0 to 100. It recalculates whenever PelraRixManager reports a storyline or outline
 * change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using StoryMaker;

public class CourseProgressUpdater : MonoBehaviour {
	public float m_TotalCount = 0;
	public List<int> m_Accumulated;	// 각 MainStoryLine의 상대적인 진행도를 구함.
	public float m_Progress = 0.0f;
	public Slider m_ConnectedSlider;

	// Use this for initialization
	void Start () {
		m_TotalCount = 0;

		if(!PelraRixManager.Exist)
			return;

		PelraRixManager.G.OnStorylineChanged.AddListener(delegate(Storyline v) { 
			UpdateProgress(); 
		});
			
		PelraRixManager.G.OnStoryOutlineChanged.AddListener(delegate(StoryOutline v) {
			UpdateProgress(); 
		});

		UpdateProgress();
	}

	void UpdateIfNeed()
	{
		if(!PelraRixManager.Exist)
			return; 

		// Totals are built once; a nonzero m_TotalCount marks them as done.
		if(m_TotalCount != 0)
			return;

		if(PelraRixManager.G.ActiveContentStory == null)
			return;

		m_TotalCount = 0;
		foreach(MainStory mainStory in PelraRixManager.G.ActiveContentStory.MainStories)
		{
			Storyline storyline = Storyline.LoadStory(mainStory.Name, PelraRixManager.G.ActiveStoryName);
			if(storyline == null)
			{
				Debug.LogWarning("Oooooooops!!");
				continue;
			}

			// Records each story's starting offset: with outline counts 4, 3 and 5, m_Accumulated
			// becomes 0, 4, 7 and m_TotalCount becomes 12.
			m_Accumulated.Add((int)m_TotalCount);
			m_TotalCount += storyline.StoryOutlineCount();
		}
	}

	void UpdateProgress()
	{
		UpdateIfNeed();

		if(!PelraRixManager.Exist || m_TotalCount == 0)
			return; 

		if(PelraRixManager.G.ActiveMainStoryIndex < 0 || PelraRixManager.G.ActiveStoryOutlineIndex < 0)
			return;

		m_Progress = m_Accumulated[PelraRixManager.G.ActiveMainStoryIndex] + PelraRixManager.G.ActiveStoryOutlineIndex;
		// Offset plus outline index, divided by the last position: main story 1 at outline 2 gives
		// 4 + 2 = 6, and 6 / 11 * 100 ≈ 54.5.
		m_ConnectedSlider.value = m_Progress / (m_TotalCount - 1) * 100.0f;
	}
}

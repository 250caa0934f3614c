/*
 * Tracks a proctored test's checklist items and running score, and builds one display row per
 * item. ResetStatus clears them, UpdateStatus records a pass or fail by item ID and adds points,
 * and UpdateDetailsTo clones a row template under a parent. Subclasses override the virtual rating
 * hooks.
 */
using System;
using UnityEngine;
[Serializable]
public class ProctorItem
{
	public string ID;
	public string Title;
	public string Status;
	public int CheckCount;
}
public class ProctorBase : MonoBehaviour
{
	public EProctor ProctorType;
	public string ProctorTitle;
	public int TestDurationMinute;
	public int ElapsedDuration;
	public int Score;
	public int PerfectScore;
	public ProctorItem[] ProctorItems;

	public virtual void StartRating() {

	}
	public virtual bool CheckRating() {
		return true;
	}
	public virtual void EndRating() {

	}
	public virtual bool IsRating() { return true; }

	public void ResetStatus()
	{
		ElapsedDuration = 0;
		Score = 0;
		// ProctorItems must be assigned, because iterating a null array throws.
		foreach (var item in this.ProctorItems)
		{
			item.Status = string.Empty;
			item.CheckCount = 0;
		}
	}
	public void UpdateStatus(string ID, bool failed, int score, int deductScore = 0)
	{
		foreach (var item in this.ProctorItems)
		{
			if (item.ID == ID)
			{
				// Once an item holds the status set on a pass, later calls for that ID change
				// nothing, so a pass is never overwritten or scored twice.
				if (item.Status == "성공") return;
				item.Status = failed ? "실패" : "성공";
				// CheckCount stores the score argument, not a count of attempts.
				item.CheckCount = score;
				// Example: a pass with score 10 adds 10, and a fail with deductScore -5 adds -5.
				if (!failed) this.Score += score;
				else this.Score += deductScore;
				// Only the first item with a matching ID is updated, and an unknown ID changes
				// nothing.
				break;
			}
		}
	}
	public void UpdateDetailsTo(Transform p, GameObject item)
	{ // 세부사항 업데이트
		foreach (var score in this.ProctorItems)
		{
			// The clone is activated at the end, so an inactive template still yields visible
			// rows.
			var newItem = GameObject.Instantiate(item, p);
			PracticeDetailItem itemCom = newItem.GetComponent<PracticeDetailItem>();
			itemCom.m_ProctorItem = score;
			itemCom.m_Title.text = score.Title;
			itemCom.m_Status.text = score.Status == string.Empty ? "-" : score.Status;
			switch (itemCom.m_Status.text)
			{
				case "성공":
					itemCom.m_Status.color = Color.green;
					break;
				case "실패":
					itemCom.m_Status.color = Color.red;
					break;
				case "감점":
					itemCom.m_Status.color = Color.cyan;
					break;
			}
			// A CheckCount of zero or less shows "-".
			itemCom.m_Count.text = score.CheckCount < 1 ? "-" : score.CheckCount.ToString();
			newItem.SetActive(true);
		}
	}
}

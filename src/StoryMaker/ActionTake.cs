/*
 * Links action statuses to named conditions. Setting ActionTakeBase.Status to a new value raises
 * OnStatusChanged. LinkCondition subscribes a condition to that event when the names match. The
 * condition then turns ready once the status reaches its required level and notifies its own
 * listeners. IsReady and IsComplete sum up the pre- and postconditions. Reset clears a condition's
 * listeners, so the order is reset, then link, then subscribe.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace StoryMaker
{
	//if의 조건이 되었을 때 용이함. 
	[System.Serializable]
	public class StoryCondition
	{
		public string Name;
		public EActionType Condition;
		public string ActionName;
		public string TakeShotName;

		public EActionStatus State;

		[ReadOnly]
		public bool IsReady;
		[ReadOnly]
		public bool IsConnected;


		[System.NonSerialized]
		public UnityEvent OnStateChanged;

		public void Reset()
		{
			// Setting the event to null drops every listener added through AddListener, so
			// subscriptions made before a reset are lost.
			OnStateChanged = null;
			IsReady = false;
			IsConnected = false;
		}

		public void StatusChanged(EActionStatus s)
		{
			// Uses the numeric order of EActionStatus, so any status at or past the required one
			// sets IsReady. It stays true until Reset.
			if (s >= State)
			{
				IsReady = true;
				if (OnStateChanged != null)
				{
					OnStateChanged.Invoke();
				}
			}
		}

		public void AddListener(UnityAction listen)
		{
			if (OnStateChanged == null)
				OnStateChanged = new UnityEvent();

			OnStateChanged.AddListener(listen);
		}
	}

	public class StoryConditionEvent : UnityEvent<EActionStatus>
	{
	}

	[System.Serializable]
	public class ActionTakeBase
	{
		[Header("[Action 기본 정보]")]
		public string Name;
		public bool Skip; //Timeline의 Skip이 true일 경우에만 유효


		[ReadOnly]
		public EActionStatus State;

		[System.NonSerialized]
		public StoryConditionEvent OnStatusChanged;

		public StoryCondition[] Precoditions;
		public StoryCondition[] Postcoditions;

		[Range(0, 3)]
		public float PreActionDelay;
		[Range(0, 3)]
		public float PostActionDelay;

		//---------------------------
		//ActionTake 상태변경
		public EActionStatus Status
		{
			get
			{
				return State;
			}
			set
			{
				// Assigning the current value does nothing and raises no event.
				if (State == value)
				{
					return;
				}

				State = value;

				if (OnStatusChanged != null)
				{
					OnStatusChanged.Invoke(State);
				}
			}
		}

		public void ResetStatus()
		{
			// Writes the field directly, so no status event fires. Linked conditions then stop
			// getting updates.
			this.State = EActionStatus.NONE;

			if (OnStatusChanged != null)
			{
				OnStatusChanged.RemoveAllListeners();
			}
		}


		//모든 Condition을 Reset한다
		public void ResetCondition()
		{
			foreach (var condition in Precoditions)
			{
				condition.Reset();
			}

			foreach (var condition in Postcoditions)
			{
				condition.Reset();
			}
		}
		
		public bool LinkCondition(string name, StoryCondition condition)
		{
			// The name comparison is exact and case-sensitive. On a mismatch nothing is linked.
			if (Name != name)
			{
				return false;
			}

			if (OnStatusChanged == null)
			{
				OnStatusChanged = new StoryConditionEvent();
			}

			// Each successful call adds one more listener, so linking the same condition twice
			// notifies it twice.
			OnStatusChanged.AddListener(condition.StatusChanged);
			condition.IsConnected = true;

			return true;
		}

		public void LinkConditionChanged()
		{
			foreach (var condition in Precoditions)
			{
				condition.Reset();
			}

			foreach (var condition in Postcoditions)
			{
				condition.Reset();
			}
		}

		public void SubscribePreCondition(UnityAction listen)
		{
			foreach(var condition in Precoditions)
			{
				condition.AddListener(listen);
			}
		}

		public void SubscribePostCondition(UnityAction listen)
		{
			foreach (var condition in Postcoditions)
			{
				condition.AddListener(listen);
			}
		}

		//Playable을 위한 PreCondition이 충족되었느?
		public bool IsReady
		{
			get
			{
				if(Precoditions == null || Precoditions.Length == 0)
				{
					return true;
				}

				foreach(var condition in Precoditions)
				{
					// Preconditions that were never linked are skipped. For example, one
					// linked-and-ready precondition plus one unlinked one still gives true.
					if(condition.IsConnected)
					{
						if (condition.IsReady == false)
						{
							return false;
						}
					}
				}

				return true;
			}
		}

		//Playable Done을 주장하기 위한  PostCondition이 충족되었느?
		public bool IsComplete
		{
			get
			{
				if(Postcoditions == null || Postcoditions.Length == 0)
				{
					return true;
				}

				foreach(var condition in Postcoditions)
				{
					// Postconditions are checked whether linked or not, so an unlinked one keeps
					// this false until something marks it ready.
					if(condition.IsReady == false)
					{
						return false;
					}
				}

				return true;
			}
		}
	}
}

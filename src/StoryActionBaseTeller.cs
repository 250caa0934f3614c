/*
 * Drives one story action through the statuses NONE, PRECONDITION, PLAYING, PLAYDONE,
 * POSTCONDITION and DONE, then reports to its take-shot teller. Subclasses supply the action data
 * through GetAction, start the real work in DoActionStart and call DoActionEnd when it finishes.
 * StartTelling begins from NONE. The condition subscriptions made in LinkToData resume a step that
 * was waiting. Delayed steps run through Unity's name-based Invoke, which StopTelling cancels.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;



public class StoryActionBaseTeller : MonoBehaviour
{
	[Header("[상위 테이크샷]")]
	public StoryTakeShotTeller m_StoryTakeShotTeller;
	public bool m_StopTelling;

	/// <summary>
	/// True while the DoAction loop runs. A status change made during a pass calls DoAction again,
	/// which returns here early, and the running loop picks up the new status instead of recursing.
	/// </summary>
	private bool m_InAction;

	public StoryTakeShotTeller TakeShotTeller { get { return m_StoryTakeShotTeller; } }

	// ! 상위 클래스의 GetAction을 오버라이딩하여 사용하세요.
	protected virtual ActionTakeBase GetAction()
	{
		Log("Should Override this method - GetAction - Auto end action ");
		return null;
	}

	// ! 상위 클래스의 DoActionStart을 오버라이딩하여 사용하세요.
	protected virtual void DoActionStart()
	{
		Log("Should Override this method - DoActionStart - Auto end action ");
		DoActionEnd();
	}

	protected void DoActionEnd()
	{
		ActionTakeBase action = GetAction();
		Log($"ACTION - END - {action.Name}");

		// Invoke takes the delay in seconds and looks the method up by its name string, so
		// renaming ActionDone breaks this delayed path.
		if(action.PostActionDelay > 0)
			Invoke("ActionDone", action.PostActionDelay);
		else
			ActionDone();
	}

	public void Expand() { }

	protected void Log(string log)
	{
	}

	public void LinkToData()
	{
		ActionTakeBase action = GetAction();
		if (action == null)
			return;

		action.SubscribePreCondition(OnPreconditionChanged);
		action.SubscribePostCondition(OnPostconditionChanged);
	}

	public void StartTelling()
	{
		Log($"ACTION - StartTelling - {GetAction().Name}");
		DoAction(EActionStatus.NONE);
	}
	
	private void DoAction(EActionStatus status, ActionTakeBase action = null)
	{
		if (action == null)
		{
			action = GetAction();
		}

		if (action == null)
		{
			return;
		}

		// Callers pass the status they expect to resume from. For example, a second StartTelling
		// after the action has left NONE does nothing.
		if (status != action.Status)
		{
			return;
		}

		if (m_InAction)
		{
			return;
		}
		m_InAction = true;
		// Each pass handles the current status once, and the loop repeats while a case changes it.
		// So NONE moves through PRECONDITION to PLAYING in one call if IsReady is already true.
		while (true)
		{
			if (m_StopTelling)
				return;

			EActionStatus staPrev = action.Status;

			switch (action.Status)
			{
				case EActionStatus.NONE:
					ActionStatusTo(EActionStatus.PRECONDITION, action);
					break;

				case EActionStatus.PRECONDITION:
					if (action.IsReady)
					{
						ActionStatusTo(EActionStatus.PLAYING, action);
					}
					else
					{
						Log("ACTION - Waiting Precondition");
					}
					break;

				case EActionStatus.PLAYING:
					Log($"ACTION - START - {GetAction().Name}");

					// A skipped action goes straight to DoActionEnd, bypassing PreActionDelay and
					// DoActionStart.
					if(action.Skip)
					{
						DoActionEnd();
						break;
					}

					if(action.PreActionDelay > 0)
						Invoke("DoActionStart", action.PreActionDelay);
					else
						DoActionStart();
					break;

				case EActionStatus.PLAYDONE:
					ActionStatusTo(EActionStatus.POSTCONDITION, action);
					break;

				case EActionStatus.POSTCONDITION:
					if (action.IsComplete)
					{
						ActionStatusTo(EActionStatus.DONE, action);
					}
					else
					{
						Log("ACTION - Waiting Postcondition");
					}
					break;

				case EActionStatus.DONE:
					ActionCompleted();
					break;

				default:
					Debug.LogError($"알수 없는 상태입니다.");
					break;
			}
			// ! 상태 변경이 없으면 종료한다.
			if (staPrev == action.Status)
				break;
		}
		m_InAction = false;
	}

	private void ActionStatusTo(EActionStatus status, ActionTakeBase action = null)
	{
		if (action == null)
		{
			action = GetAction();
		}

		if (action == null)
		{
			return;
		}

		action.Status = status;

		DoAction(status, action);
	}

	private void ActionCompleted()
	{
		// ! 스토리가 강제로 종료되면 더 이상 아무런 이벤트도 생성하지 않는다
		if (m_StopTelling)
			return;

		// ! 테이크샷에 준비 완료됨을 알린다.
		TakeShotTeller.OnDoneAction(this);
	}

	private void ActionDone()
	{
		ActionStatusTo(EActionStatus.PLAYDONE);
	}

	private void OnPreconditionChanged()
	{
		DoAction(EActionStatus.PRECONDITION);
	}

	private void OnPostconditionChanged()
	{
		DoAction(EActionStatus.POSTCONDITION);
	}

	public void StopTelling()
	{
		Log($"{GetType().Name} - StopTelling");
		m_StopTelling = true;
		CancelInvoke();
	}
}

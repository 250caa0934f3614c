using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 게임 서브 시스템들간에 통신을 위해 사용합니다.
/// <code>
/// 리스너  : YourApp.Instance.Subscribe(EventNames.StartLoadInitialScene, OnReadyToStartGame);
/// 발송자  : YourApp.Instance.SendEvent(EventNames.StartLoadInitialScene);
/// </code>
/// </summary>
public class GEvents : SingleSceneObject<GEvents>, IRunPlayActor
{
    [SerializeField]
    private List<EventCategory> m_EventManaging;

    public bool m_Log;

    /// <summary>
    /// 이벤트의 수신을 받습니다.
    /// </summary>
    /// <param name="eventName">수신할 이벤트의 이름</param>
    /// <param name="action">이벤트가 전달되었을 때 실행할 콜백</param>
    /// <param name="categoryName">수신하고자 하는 이벤트의 분류</param>
    /// <param name="onlyOnce">참이면 단 한번만 수신합니다.</param>
    public void Subscribe(string eventName, UnityAction action, string categoryName = "PUBLIC", bool onlyOnce = false)
    {
        // A null callback or an empty name or category is dropped without any log.
        if (string.IsNullOrEmpty(eventName) || string.IsNullOrEmpty(categoryName) || action == null)
        {
            return;
        }

        if (m_Log)
        {
            Debug.Log("<b>LISTEN</b> " + categoryName + " > " + eventName + " " + (onlyOnce ? "Once" : string.Empty));
        }

        // Duplicates are not checked: subscribing the same callback twice makes it run twice per
        // send.
        GetOrAddCategory(categoryName).Subscribers.Add(new EventsItem { EventName = eventName, EventAction = action, OnlyOnce = onlyOnce });
    }

    /// <summary>
    /// 이벤트의 수신을 헤지합니다.
    /// </summary>
    /// <param name="eventName">헤지할 이벤트의 이름</param>
    /// <param name="action">Subscribe() 에서 지정했던 콜백</param>
    /// <param name="categoryName">헤지하고자 하는 이베두의 분류. <b>지정하지 않으면 해당 이벤트가 속한 전체 이벤트의 콜백을 제거합니다.</b></param>
    public void Unsubscribe(string eventName, UnityAction action, string categoryName = "")
    {
        if (string.IsNullOrEmpty(eventName))
        {
            return;
        }

        // With no category given, every category is searched, so the same name and callback pair
        // is removed everywhere it was registered.
        if (string.IsNullOrEmpty(categoryName))
        {
            foreach (EventCategory each in m_EventManaging)
            {
                each.Subscribers.RemoveAll(v => v.EventName == eventName && v.EventAction == action);
            }
        }
        else
        {
            // Naming a category that does not exist yet creates it empty as a side effect.
            GetOrAddCategory(categoryName).Subscribers.RemoveAll(v => v.EventName == eventName && v.EventAction == action);
        }
    }

    /// <summary>
    /// 이벤트를 발송합니다.
    /// </summary>
    /// <param name="eventName">발송할 이벤트의 이름</param>
    /// <param name="categoryName">발송하고자 하는 이베두의 분류. <b>지정하지 않으면 해당 이벤트가 속한 전체 이벤트에 송신합니다.</b></param>
    public void SendEvent(string eventName, string categoryName = "")
    {
        if (string.IsNullOrEmpty(eventName))
        {
            return;
        }

        if (m_Log)
        {
            Debug.Log("<b>EVENT</b> " + categoryName + " > " + eventName);
        }

        // With no category, each category is dispatched in list order, and a subscriber in two
        // categories runs once per category.
        if (string.IsNullOrEmpty(categoryName))
        {
            foreach (EventCategory each in m_EventManaging.ToArray())
            {
                EventsInternal(eventName, each.Subscribers);
            }
        }
        else
        {
            EventsInternal(eventName, GetOrAddCategory(categoryName).Subscribers);
        }
    }

    private void EventsInternal(string eventName, List<EventsItem> subscribers)
    {
        if (subscribers == null || subscribers.Count == 0)
        {
            return;
        }

        // The matches are copied out before any callback runs, so a handler that subscribes or
        // unsubscribes during dispatch does not disturb this loop; a newly added handler waits for
        // the next send.
        List<EventsItem> items = subscribers.FindAll(v => v.EventName == eventName);
        if (items == null || items.Count == 0)
        {
            return;
        }

        foreach (EventsItem i in items)
        {
            if (i.OnlyOnce)
            {
                // A one-shot subscriber is removed before its callback runs, so a callback that
                // sends the same event again does not reach it a second time.
                subscribers.Remove(i);
            }
            
            i.EventAction();
        }
    }

    /// <summary>
    /// 분류된 이벤트의 수신에 등록된 모든 항목을 초기화 합니다.
    /// </summary>
    /// <param name="categoryName">초기화 할 이벤트의 분류 이름</param>
    public void UnsubscribeAll(string categoryName)
    {
        if (string.IsNullOrEmpty(categoryName))
        {
            return;
        }

        GetOrAddCategory(categoryName).Subscribers.Clear();
    }

    public void UnsubscribeStorytelling()
    {
        UnsubscribeAll("PLAYACTOR");
    }

    /// <summary>
    /// Categories are matched by exact name; this is the only place new categories are created.
    /// </summary>
    private EventCategory GetOrAddCategory(string categoryName)
    {
        EventCategory category = m_EventManaging.Find(v => v.Name == categoryName);
        if (category == null)
        {
            category = new EventCategory { Name = categoryName };
            category.Subscribers = new List<EventsItem>();
            m_EventManaging.Add(category);
        }

        return category;
    }

    /// <summary>
    /// WAITEVENTS은 다른 모듈로부터 난입식 이벤트를 받을 때 까지 대기하는 역할을 수행합니다.
    /// 주요 매개변수는 다음과 같습니다.<br/>
    /// 이벤트 이름 - 이벤트를 기다리는 동안 들어온 명령어들은 모두 무시합니다.
    /// 이 이벤트 이름이 CommandTarget 입니다.<br/>
    /// 반환 이벤트 : 꼭 지정할 필요는 없지만 지정하면 이벤트 이름 (CommandTarget)이 왔을 때
    /// 지정된 반환 이벤트를 송신합니다.
    /// </summary>
    public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        if (string.IsNullOrEmpty(playActor.CommandTarget))
        {
            Debug.LogWarning("WAITEVENTS의 CommandTarget이 지정되지 않았습니다.");

            // Without a target nothing could ever resume the step, so it completes at once instead
            // of hanging.
            if (done != null)
            {
                done.Invoke();
            }

            return;
        }

        // The done callback becomes a one-shot listener in PLAYACTOR, so the story step resumes
        // only when some module sends CommandTarget; UnsubscribeStorytelling clears any waits
        // still pending.
        Subscribe(playActor.CommandTarget, done, "PLAYACTOR", true);
    }

    /// <summary>
    /// 스토리라인에서 WAITEVENTS 같은 계획 명령을 수행할 주체의 이름을 리턴합니다.
    /// IRunPlayActor
    /// </summary>
    public string GetRunnerName()
    {
        return "GEvents";
    }
}

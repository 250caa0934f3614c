/*
 * Serializable data pairing a named UnityAction with a one-shot flag, grouped under named
 * categories.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
[Serializable]
public class EventsItem
{
    public string EventName;
    public UnityAction EventAction;
    public bool OnlyOnce;
}
[Serializable]
public class EventCategory
{
    public string Name;
    public List<EventsItem> Subscribers;
}

/*
 * A serializable bundle of the text, display time, show and hide callbacks, and story script for
 * one message box.
 */
using System;
using StoryMaker;
using UnityEngine.Events;

[Serializable]
public class MessageBoxData
{
    public string MessageType;
    public string MessageKey;
    public string Title;
    public string Message;
    public string Narration;
    public UnityAction<MessageBoxData> OnShow;
    public UnityAction<MessageBoxData> OnHide;
    public float ShowingTime;
    public StoryScript ScriptData;
}

/*
 * Contract for running a story script with a completion callback.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public interface IRunStoryScript {
    void RunStoryScript(StoryScript storyScript, UnityAction done);
}

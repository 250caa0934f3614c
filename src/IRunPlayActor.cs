/*
 * Contract for running a story play actor with a completion callback, and for giving a runner
 * name.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public interface IRunPlayActor {
    void RunPlayActor(StoryPlayActor playActor, UnityAction done);
    string GetRunnerName();
}

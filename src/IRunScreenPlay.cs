/*
 * Contract for running a story screen play with a completion callback.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public interface IRunScreenPlay {
    void RunScreenPlay(StoryScreenPlay screenPlay, UnityAction done);
}

/*
 * A serializable Unity event that passes one RaycastHit to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CameraRaycastEvent : UnityEvent<RaycastHit> { }

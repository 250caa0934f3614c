/*
 * Delegate type for handlers that receive horizontal and vertical mouse movement amounts.
 */
using UnityEngine;

public delegate void MouseMoved(float xMovement, float yMovement);

/*
 * Serializable record of a named camera position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class CameraLocatableMarker  {

    public string MarkerName;
    public Vector3 Position;
    public Vector3 Rotation;

}

using UnityEngine;

/// <summary>
/// Each frame this turns the object so that its forward axis points at target.
/// </summary>
public class LookAtCamera : MonoBehaviour {
    public Transform target;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        transform.LookAt(target);
    }
}

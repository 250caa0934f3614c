using UnityEngine;

public class LookCamera : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Camera.main.transform);
        // LookAt aims +Z at the camera, and the half turn points −Z at it instead.
        transform.Rotate(new Vector3(0, 180, 0));
    }
}

using UnityEngine;

/// <summary>
/// Reports mouse drags to the objects that turn with the mouse: while the left button is held,
/// each frame's mouse movement is sent to the MouseMoved subscribers.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static event MouseMoved MouseMoved;

    void Update()
    {
        if (MouseMoved == null || !Input.GetMouseButton(0))
            return;

        float x = Input.GetAxis("Mouse X");
        float y = Input.GetAxis("Mouse Y");
        if (x != 0 || y != 0)
            MouseMoved(x, y);
    }
}

/*
 * Gives UI elements hover and click feedback through the EventSystem pointer interfaces. Entering
 * swaps the system cursor to a hand texture loaded once from Resources and shared by every
 * instance. Enter, click and exit are passed on to GUXEffect whenever one exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UXHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private bool CursorEnabled = false;
    private CursorMode cursorMode = CursorMode.Auto;

    public static Texture2D HandCuror = null;

    public void OnPointerEnter (PointerEventData eventData)
    {
        if (HandCuror == null)
        {
            HandCuror = Resources.Load("cur") as Texture2D;
        }

        if (SingleSceneObject<GUXEffect>.Exist)
        {
            SingleSceneObject<GUXEffect>.G.OnHover();
        }

        // The hotspot (14, 2) is the texture pixel that marks the cursor's click point.
        Cursor.SetCursor(HandCuror, new Vector2(14, 2), cursorMode);
        CursorEnabled = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (SingleSceneObject<GUXEffect>.Exist)
        {
            SingleSceneObject<GUXEffect>.G.OnClick();
        }
    }

    public void OnPointerExit (PointerEventData eventData)
    {
        if (SingleSceneObject<GUXEffect>.Exist)
        {
            SingleSceneObject<GUXEffect>.G.OnExit();
        }

        Cursor.SetCursor(null, Vector2.zero, cursorMode);
        CursorEnabled = false;
    }

    /// <summary>
    /// If the object is disabled while still counted as hovered, this restores the default cursor
    /// and sends the exit effect; CursorEnabled limits this to that case.
    /// </summary>
    private void OnDisable()
    {
        if (CursorEnabled)
        {
            if (SingleSceneObject<GUXEffect>.Exist)
            {
                SingleSceneObject<GUXEffect>.G.OnExit();
            }

            Cursor.SetCursor(null, Vector2.zero, cursorMode);
        }

        CursorEnabled = false;
    }
}

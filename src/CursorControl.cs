using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class CursorControl : MonoBehaviour
{
    private Vector2 hotSpot;
    /// <summary>
    /// Texture2D : m_DefaultCursorTexture
    /// <para> 기본 커서 텍스쳐 </para> 
    /// </summary>    
    public Texture2D m_DefaultCursorTexture;
    /// <summary>
    /// Texture2D : m_PressCursorTexture
    /// <para> 클린 커서 텍스쳐 </para> 
    /// </summary>    
    public Texture2D m_PressCursorTexture;

    /// <summary>
    /// CursorMode : cursorMode
    /// <para> 커서모드 </para> 
    /// </summary> 
    private CursorMode cursorMode = CursorMode.Auto;
    /// <summary>
    /// 커서 상태 
    /// </summary> 
    enum Cursor_State
    {
        None,
        Press,
        Default
    }
    Cursor_State m_CursorState = Cursor_State.None;

    /// <summary>
    /// bool : cursorDisabled
    /// <para> 커서가 닫혀있는 여부 </para> 
    /// </summary> 
    private bool cursorDisabled = true;
    /// <summary>
    /// method : CursorControl
    /// <para> hotSpot </para> 
    /// </summary>
    public CursorControl()
    {
        // The click point inside the cursor textures. Starting disabled makes the first frame off
        // UI apply the default cursor.
        this.hotSpot = new Vector2(16.0f, 0.0f);
        this.cursorDisabled = true;
    }

    /// <summary>
    /// method : IsOverUIObject
    /// <para> UI 위에 있는지 체크 =>  http://answers.unity3d.com/questions/859950/ispointerovergameobject-not-working-on-mobile.html</para> 
    /// </summary>
    bool IsOverUIObject()
    {
        // UI를 체크하기
        if (EventSystem.current.IsPointerOverGameObject())
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            // -1 is the left-mouse pointer id.
            eventDataCurrentPosition.pointerId = -1;
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            if (results.Count > 0)
            {
                // Only the topmost hit counts, and only if it is a UI element with a
                // RectTransform.
                if (results[0].gameObject.GetComponent<RectTransform>())
                {
                    return true;
                }
            }
        }
        return false;
    }

    void Update()
    {
        //hover 상태면 커서 처리 안함 
        if (SingleSceneObject<GUXEffect>.Exist && SingleSceneObject<GUXEffect>.G.IsHover)
        {
            // The current cursor is left as is. The flag makes the default cursor get re-applied
            // once hover ends.
            cursorDisabled = true;
            return;
        }

        //UI 위에 있는지 확인 
        if (IsOverUIObject() == true)
        {
            // Restores the system cursor once on entering UI, not every frame.
            if (this.cursorDisabled != true)
            {
                Cursor.SetCursor(null, Vector2.zero, cursorMode);
                this.cursorDisabled = true;
            }
            return;
        }

        //마우스 왼쪽 버튼 누름
        if (Input.GetKey(KeyCode.Mouse0))
        {
            // The state guard keeps SetCursor from being called every frame while the button is
            // held.
            if (m_CursorState == Cursor_State.None || m_CursorState == Cursor_State.Default)
            {
                m_CursorState = Cursor_State.Press;
                Cursor.SetCursor(this.m_PressCursorTexture, hotSpot, cursorMode);
            }
        }

        //기본상태 
        else
        {
            // cursorDisabled forces the default cursor back after a stretch over UI or hover.
            if (m_CursorState == Cursor_State.None || m_CursorState == Cursor_State.Press || cursorDisabled == true)
            {
                m_CursorState = Cursor_State.Default;
                Cursor.SetCursor(this.m_DefaultCursorTexture, hotSpot, cursorMode);
            }
        }

        this.cursorDisabled = false;
    }

    void OnDisable()
    {
        // Returns to the system cursor so the custom one does not outlive this component.
        Cursor.SetCursor(null, Vector2.zero, cursorMode);
    }
}

/*
 * Lets the player drag a scene object with the mouse and drop it into the nearest free slot in the
 * slot table kept by the ObjectLocationControl singleton. Mouse down records where the object was
 * grabbed, at the object's depth on screen. Each drag frame locks the camera angles, frees the
 * slot the object held, and moves the object in a way chosen by the active main story. Release
 * unlocks the camera, picks the closest empty slot, writes the object's name into it and glides
 * the object there with a coroutine. When the glide ends, the registered callback fires with true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ObjectDragControl : MonoBehaviour {
    /// <summary>
    /// screenPoint keeps the object's screen position from mouse down; its z (depth) is reused so
    /// every later ScreenToWorldPoint lands in the same depth plane. curScreenPoint holds the last
    /// drag cursor, which the drop search reads after release.
    /// </summary>
    Vector3 screenPoint, offset, curScreenPoint, curPoint, startPosition, near;

    private float m_LaboratoryScaleFactor;

    // event callback
    System.Action<GameObject, bool> m_ActionCallback;

    // Laboratory Scale Setting
    void Start () {
        // Reads the x scale of the scene object named "Laboratory" once at start.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }

    //마우스 버튼 눌렀을때
    private void OnMouseDown() {
        // Presses that land on UI leave screenPoint and offset unchanged, so they keep the values
        // from the last valid press.
        if (GCameraDirector.IsOverUIObject()) {
            return;
        }

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset between the object and the cursor's world point keeps the grab point under
        // the cursor; without it the object's pivot would snap to the cursor on the first drag
        // frame.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

    }

    //마우스 버튼에서 손 땠을때
    private void OnMouseUp() {
        if (GCameraDirector.IsOverUIObject()) {
            return;
        }

        // Drag locked both camera angles; they are released here even when no slot is taken.
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;

        // Uses curScreenPoint from the last drag frame, not the release position. Returns the
        // index of the closest empty slot, or -1 when none is empty.
        int pos_num = GetDistance();
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(pos_num) == string.Empty)
        {
            startPosition = gameObject.transform.position;
            // The slot object itself is never moved; only this object travels over 0.5 seconds to
            // the stored slot position.
            StartCoroutine(MoveTo(startPosition, SingleSceneObject<ObjectLocationControl>.G.posList[pos_num], 0.5f, pos_num));

            SingleSceneObject<ObjectLocationControl>.G.checkpoints.SetValue(true, pos_num);
            // Records this object's name in the slot and clears any other slot still holding the
            // same name, so a name appears in at most one slot.
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(pos_num, this.gameObject.name);
        }
    }

    //마우스 드래그
    private void OnMouseDrag()
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        // Locking the camera angles stops the same mouse motion from also turning the camera while
        // an object is dragged.
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;

        startPosition = this.gameObject.transform.position;
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);


        // Clearing the object's own slot every frame makes that slot count as empty again, so a
        // drop can return the object to where it came from.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(this.gameObject.name) > -1)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(this.gameObject.name)] = string.Empty;
        }

        switch (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName)
        {
            // In this story the object is drawn 50 pixels above the cursor and 5 units nearer the
            // camera than where it was grabbed.
            case "PreparationOfReferenceMaterials": //표준물질 준비 (Glasswareware마우스 드래그)
                {
                    // 마우스 드래그시 마우스의 상단에 객체가 나타나도록 한다.
                    curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50, screenPoint.z - 5);
                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                } break;
            // In these two stories the drag only locks the camera and frees the slot; the object
            // stays where it is.
            case "GlasswareCheck":
            case "Pipette":  //기구점검        (Book) 
                {
                } break;
            case "LaboratorySafetyCheck": //3_교정 잔류 품질 확인
                {
                    // The callback gets false on every drag frame, not just the first, while this
                    // story outline is active.
                    if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "TestResiduesClear")
                    {
                        m_ActionCallback.Invoke(this.gameObject, false);
                    }
                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                } break;
            case "LaboratoryArrangements":
                {
                    if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "LaboratoryArrangements")
                    {
                        m_ActionCallback.Invoke(this.gameObject, false);
                    }
                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                } break;
            case "AASPracticsLoboratoryCheck": //AASPracticsLoboratoryCheck
                {
                    if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "AASLoboratoryCheck")
                    {
                        m_ActionCallback.Invoke(this.gameObject, false);
                    }

                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

                } break;
            case "PracticsLaboratoryCheck":
            {
                if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "LaboratoryCheck")
                {
                    m_ActionCallback.Invoke(this.gameObject, false);
                }
                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

            } break;
            default:
                {
                    transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                } break;
        }

    }


    /// <summary>
    /// 콜백 설정
    /// </summary>
    /// <param name="callback"></param>
    public void SetCallback(System.Action<GameObject, bool> callback)
    {
        m_ActionCallback = callback;
    }
    
    /// <summary>
    /// 놓을 위치 찾을 때 Vector3.Distance로 구한 거리가 아니라
    /// 마우스 커서의 x좌표의 객체 x좌표의 거리가 가까운 쪽으로 보낸다
    /// </summary>
    /// <returns>목표 위치 배열의 인덱스</returns>
    int CompareDistance()
    {
        // near_x is set but never read back here; only pos_num is returned.
        float near_x = 0;    
        float x_temp = 0;    
        float curr_x = float.MaxValue;    
        int pos_num = -1;

        curPoint = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        // Only the x axis is compared here. Example: slots at x 1 and 4 with the cursor point at x
        // 3 give distances 2 and 1, so index 1 is returned.
        for (int i = 0; i < SingleSceneObject<ObjectLocationControl>.G.posList.Count; i++)
        {
            //x좌표를 기준으로 가장 가까운 목표지점을 찾는다
            if (Mathf.Abs(SingleSceneObject<ObjectLocationControl>.G.posList[i].x) > curPoint.x)
            {
                x_temp = Mathf.Abs(SingleSceneObject<ObjectLocationControl>.G.posList[i].x) - curPoint.x;
            }
            if (Mathf.Abs(SingleSceneObject<ObjectLocationControl>.G.posList[i].x) < curPoint.x)
            {
                x_temp = curPoint.x - Mathf.Abs(SingleSceneObject<ObjectLocationControl>.G.posList[i].x);
            }

            // Filled slots are skipped. The strict less-than keeps the lower index on a tie.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty && x_temp < curr_x)
            {
                curr_x = x_temp;
                near_x = SingleSceneObject<ObjectLocationControl>.G.posList[i].x;
                pos_num = i;
            }   
        }   
        // Stays -1 when every slot is filled.
        return pos_num;
    }


    /// <summary>
    /// Picks the closest empty slot by full 3D distance from the cursor's world point (with offset)
    /// to each stored slot position. It also stores that position in near.
    /// </summary>
    int GetDistance()
    {
        float distance = 0;
        float currentDistance = float.MaxValue;
        // -1 is what the caller gets when no slot is empty.
        int pos_num = -1;

        curPoint = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        //일단 오브젝트 이름에 관계없이 모든 위치를 조사하여 가장 근접한 위치를 찾는다.
        for (int i = 0; i < SingleSceneObject<ObjectLocationControl>.G.posList.Count; i++)
        {
            //오브젝트 위치와 모든 목표 위치들과의 거리를 구한다.
            distance = Vector3.Distance(curPoint, SingleSceneObject<ObjectLocationControl>.G.posList[i]);

            //비어있는 위치만 감지
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty && distance < currentDistance)
            {
                // The strict less-than keeps the earlier slot when two slots are equally far.
                near = SingleSceneObject<ObjectLocationControl>.G.posList[i];
                currentDistance = distance;
                pos_num = i;
            }

        }

        return pos_num;
    }
    

    /// <summary>
    /// 목표 위치까지 부드럽게 움직인다
    /// </summary>
    /// <param name="startPos">시작 위치</param>
    /// <param name="endPos">끝 위치</param>
    /// <param name="elapse">도달 시간</param> 
    /// <returns></returns>
    IEnumerator MoveTo(Vector3 startPos, Vector3 endPos, float elapse, int targetIndex)
    {
        // The timer counts up by frame time; the loop ends on the first frame where it passes
        // elapse.
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {

            Vector3 center = (startPos + endPos) * 0.5f; //보간 중앙
            center -= new Vector3(1, 1, 1);


            Vector3 riseRelCenter = startPos;
            Vector3 setRelCenter = endPos;

            ElapsedTime += Time.deltaTime;
            // Example: with elapse 0.5 and frames of 0.2, the fractions are 0.4, 0.8 and 1.2.
            // Vector3.Slerp clamps t to 1, so the last frame lands exactly on endPos.
            float fracComplete = (float)ElapsedTime / elapse;

            // Slerp treats both positions as vectors from the world origin, so the path arcs
            // around the origin rather than running straight.
            this.gameObject.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);

            yield return null; //1tick(약 1/90초) 대기
        }

        if (m_ActionCallback != null)
        {
            // The callback receives the slot's GameObject from m_ObjectList, not the dragged
            // object, with true to mark a finished drop.
            m_ActionCallback.Invoke(SingleSceneObject<ObjectLocationControl>.G.m_ObjectList[targetIndex], true);
        }
    }

    /// <summary>
    /// Uses the same timed Slerp motion as MoveTo. When it finishes, it adds rotation control to
    /// this object and shows the glassware buttons instead of firing the callback.
    /// </summary>
    IEnumerator MoveToCam(Vector3 startPos, Vector3 endPos, float elapse)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {

            Vector3 center = (startPos + endPos) * 0.5f; //보간 중앙
            center -= new Vector3(1, 1, 1);


            Vector3 riseRelCenter = startPos;
            Vector3 setRelCenter = endPos;

            ElapsedTime += Time.deltaTime;
            float fracComplete = (float)ElapsedTime / elapse;

            this.gameObject.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);

            yield return null; //1tick(약 1/90초) 대기
        }

        // Runs only after the object has arrived, so rotation cannot start mid-flight.
        this.gameObject.AddComponent<GlasswareRotateControl>();
        SingleSceneObject<FindManager>.G.m_GlassButtonControl.GetComponent<GlasswareButtonControl>().ShowButton();      
    }

    /// <summary>
    /// 3차 Bezier Curve
    /// </summary>
    /// <param name="p0"></param>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    Vector3 GetPointOnBezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Cubic Bezier in Bernstein form: (1-t)^3 p0 + 3(1-t)^2 t p1 + 3(1-t) t^2 p2 + t^3 p3.
        float tmp = 1f - t;
        float tt = t * t;
        float uu = tmp * tmp;
        float uuu = uu * tmp;
        float ttt = tt * t;

        // t = 0 returns p0 and t = 1 returns p3. At t = 0.5 the weights are 0.125, 0.375, 0.375
        // and 0.125.
        Vector3 pos = uuu * p0;
        pos += 3 * uu * t * p1;
        pos += 3 * tmp * tt * p2;
        pos += ttt * p3;

        return pos;
    }
}

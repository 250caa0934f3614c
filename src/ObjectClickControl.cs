/*
 * Handles mouse clicks on safety equipment in the laboratory scene. On press it maps the clicked
 * object's name to the object it belongs to, hands that to FindManager as the selection, turns off
 * highlighting on eight known equipment objects and records the press time. On release it measures
 * how long the button was held. A hold longer than one second opens the equipment-wearing panel in
 * the "SafetyEquipment" story and shows a warning message otherwise. A shorter click opens the
 * safebox detail view and moves the object toward the camera. Both handlers return early while the
 * pointer is over UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectClickControl : MonoBehaviour {
    private float m_LaboratoryScaleFactor;

    private GameObject m_SafeboxInfoControl;
    private GameObject m_SafetyEquipmentControl;

    private MessageBoxShowHider script;

    // Use this for initialization
    void Start () {

        // These name lookups run once in Start. Each named object must exist at that moment, or
        // reading .gameObject from the null result throws.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;

        m_SafeboxInfoControl    = GameObject.Find("Safebox Info Control").gameObject;
        m_SafetyEquipmentControl = GameObject.Find("SafetyEquipment Control").gameObject;

        Init_Highlight();
    }

    private GameObject[] m_Highlight;
    /// <summary>
    /// Collects the eight equipment objects whose Highlighter is switched off on every click. Each
    /// name must match a scene object exactly.
    /// </summary>
    void Init_Highlight() {
        m_Highlight = new GameObject[] {
            GameObject.Find("Breather").gameObject, // 호흡용 보호구(케이스 + 캐니스터)
            GameObject.Find("Fire Blenket").gameObject, // 소화용 도구 재활용
            GameObject.Find("First-aid Kit").gameObject, // 응급처치약
            GameObject.Find("Goggle").gameObject, // 보안경
            GameObject.Find("Laboratory Suit").gameObject, // 청진복
            GameObject.Find("Mask").gameObject, // 안면보호구(마스크)
            GameObject.Find("Globes").gameObject, // 보호장갑
            GameObject.Find("GasMask").gameObject,  // 호흡용 보호구(면체)
        };
    }

    /// <summary>
    /// Hold time in seconds that separates a long press from a short click.
    /// </summary>
    private float catchTime = 1f;
    private float lastClickTime;

	private void OnMouseDown() {
		if(GCameraDirector.IsOverUIObject())
			return;

		Debug.Log("클릭~~~~~ ");

        // Several parts of one kit (canister, blanket copies, mask pieces) select the same parent
        // object, so the selection always names the whole kit. Any name not listed selects the
        // clicked object itself.
        switch(gameObject.name) {
            case "Gas Mask":    // 가스마스크
            case "Oxygen Canister":
                SingleSceneObject<FindManager>.G.SetSelectGameObject(GameObject.Find("Breather").gameObject);
                break;
            case "Fire_blenket":
            case "Fire_blenket01":
            case "Fire_blenket02":
            case "Fire_blenket03":
            case "Fire_blenket04":
            case "Fire_blenket05":
                SingleSceneObject<FindManager>.G.SetSelectGameObject(GameObject.Find("Fire Blenket").gameObject);
                break;
            case "First-aid":   // 응급의료기구.
                SingleSceneObject<FindManager>.G.SetSelectGameObject(GameObject.Find("First-aid Kit").gameObject);
                break;
            case "mask_box":    // 안면보호구(방진마스크).
            case "mask":    // 안면보호구(방진마스크).
                SingleSceneObject<FindManager>.G.SetSelectGameObject(GameObject.Find("Mask").gameObject);
                break;
            case "Globe":    // 보호장갑
                SingleSceneObject<FindManager>.G.SetSelectGameObject(GameObject.Find("Globes").gameObject);
                break;
            case "Potassium_Cap":   // 가연성물질.
                SingleSceneObject<FindManager>.G.SetSelectGameObject(gameObject);
                // Besides being selected, the cap slides from its current local position to (0.1,
                // 0, 0) over one second.
                StartCoroutine(MoveTo(gameObject.transform.localPosition, new Vector3(0.1f, 0.0f, 0.0f), 1f));
                break;
            default:
                SingleSceneObject<FindManager>.G.SetSelectGameObject(gameObject);
                break;
        }

        for (int i=0; i<m_Highlight.Length; ++i) {
            // Objects without a Highlighter component are skipped.
            HighlightingSystem.Highlighter script = m_Highlight[i].GetComponent<HighlightingSystem.Highlighter>();
            if(script != null) {
                script.enabled = false;
            }
        }

        lastClickTime = Time.time;
	}

    private void OnMouseUp() {
        if(GCameraDirector.IsOverUIObject())
            return;
        
        // Example: a press at 10.0 s and a release at 11.2 s give 1.2 > 1, a long press. A release
        // at 10.6 s is a short click.
        if(Time.time - lastClickTime > catchTime) {
            Debug.Log("롱 클릭~~~~~ ");
            if(SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName == "SafetyEquipment") {
                m_SafetyEquipmentControl.GetComponent<SafetyEquipmentShowHider>().StartShowHide(true);
            } else {
                // The message box component is read from the SafetyEquipment Control object and
                // shows its text for 3 seconds.
                script = m_SafetyEquipmentControl.GetComponent<MessageBoxShowHider>();
                script.Init("안전보호구착용 단계에서만 안전보호구 착용을 할수있습니다.", 3f);
                script.Show();
            }
        } else {
            m_SafeboxInfoControl.GetComponent<SafeBoxDetailShowHider>().StartShowHide(true);
            m_SafeboxInfoControl.GetComponent<SafeBoxDetailShowHider>().StartObjectMoveToCam();
        }
    }

    IEnumerator MoveTo(Vector3 startPos, Vector3 endPos, float elapse)
    {
        float ElapsedTime = 0.0f;

        while (ElapsedTime <= elapse)
        {
            Vector3 center      = (startPos + endPos) * 0.5F;
            center              -= new Vector3(1f, 1f, 1f);

            Vector3 riseRelCenter   = startPos;
            Vector3 setRelCenter    = endPos;

            ElapsedTime += Time.deltaTime;

            float fracComplete      = ElapsedTime / elapse;

            // Vector3.Slerp treats both positions as vectors from the parent's origin and
            // interpolates their direction and length, so the path arcs rather than running
            // straight. The fraction clamps at 1, which leaves the object at endPos.
            gameObject.transform.localPosition = Vector3.Slerp (riseRelCenter, setRelCenter, fracComplete);

            yield return null;
        }
    }
}

/*
 * Runs a guided micropipette exercise in a Unity scene: picking up a pipette, mounting a tip,
 * setting and locking the volume, moving between a sample and a target beaker, pressing and
 * releasing the plunger in two stages, and ejecting the tip into a waste basket before the pipette
 * returns to its stand. Each step starts with a Start… method that records a PipetteStageStatus in
 * m_State and highlights the object the user must act on. HighlightObj attaches the matching
 * interaction component, and clicks handed to OnClickEvent, animation keys passed to CompletedAni,
 * and coroutine or tween completions then carry the step forward. Every finished step ends in
 * CompleteAction, which fires the one-shot callback registered through SetCallback.
 * PrepareSubstage must run before any step, and FinalizeSubStage puts objects, components and
 * listeners back.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using LiquidVolumeFX;

using Pixelplacement;

using HighlightingSystem;

/// <summary>
/// MonoBehaviour that keeps all sub-stage state in its own fields; the public Start…, Set… and Get…
/// methods are the entry points used from outside, while the private Completed… methods are
/// continuations chosen through SetHandler or passed as tween and coroutine callbacks.
/// </summary>
public class SubStagePipette : MonoBehaviour {
    #region Sub-Stage Oject
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;  // 비커, 삼각플라스크 등..
    public GameObject m_GlasswareGroup02;  // 삼각플라스크 받침대
    public GameObject m_GlasswareGroup03;  // 시료
    public GameObject m_SampleGroup;       // 시료
    public GameObject m_DishPipetteGroup;	// 피펫 받침대, 피펫팁 통

    public GameObject m_PipetteParent;      // 피펫 부모
    /// <summary>
    /// Index 0 is the pipette matched by the name "Pipette20"; m_PipetteVolumeText,
    /// m_PipetteButton, m_PipetteLockButton, m_PipetteOnSatndPosition and the bool arrays sized in
    /// PrepareSubstage are read with the same index.
    /// </summary>
    public GameObject[] m_Pipette;          // 피펫
    public GameObject[] m_PipetteVolumeText;// 피펫 볼륨 텍스트
    public GameObject[] m_PipetteButton;     // 피펫 플런져 버튼
    public GameObject m_PipetEjectButtonObj; // 팁 이젝터 버튼

    public GameObject[] m_PipetteLockButton; // 볼륨 록 버튼

    public GameObject[] m_PipetteTipsBox; // 피펫팁 통
    /// <summary>
    /// FinalizeSubStage reads entry i as the rest pose of m_Pipette[i], so this array needs at
    /// least as many entries as m_Pipette.
    /// </summary>
    public GameObject[] m_PipetteOnSatndPosition;   // 피펫 받침대 위 피펫
    public GameObject[] m_PipetteOnSamplePosition;   // 시료 비커 위 피펫
    public GameObject[] m_PipetteOnTargetPosition;   // 목표용 비커 위 피펫
    /// <summary>
    /// Entry 0 is the object matched by "Beaker1000ml_4" and is used as the sample beaker; entry 1
    /// is "Beaker1000ml_3", the target beaker.
    /// </summary>
    public GameObject[] m_Beaker1000ml;      // TargetBeaker && SampleBeaker
    public GameObject[] m_PipetteTipsGroup; // 피펫팁 그룹
    public GameObject[] m_StagePosition;     // 스테이지 포지션

    public GameObject m_PipetteTips;        // 현재 선택된 피펫팁
    public GameObject m_WasteBasketObj;      // 휴지통 Object
    /// <summary>
    /// Duration in seconds of each plunger press or release in the SetFirst…/SetSecond… methods.
    /// </summary>
    public float m_DefaultTransitionTime = 1.0f;
    #endregion

    public GameObject m_MainCameraObj;
    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;

    public Pipette_Stat m_PipetteStat;
    public Spline m_PipetSpline;

    /// <summary>
    /// Used both for the spline tweens to the waste basket and the stand and for RotateObj, so the
    /// pipette's move and its turn back to rest take the same 1.5 seconds.
    /// </summary>
    const float MAX_ROTATION_TIME = 1.5f;
    const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Pipette that the current steps act on; most step methods dereference it without a null check
    /// and so rely on an earlier selection.
    /// </summary>
    private GameObject m_SelectPipette;
    private GameObject m_PipetteTipsStand;
    private LiquidVolume liquid_Beaker1000ml_3;
    private LiquidVolume liquid_Beaker1000ml_4;

    private float m_LaboratoryScaleFactor = 0;
    private CompleteHandler m_CompletionHandler;

    private Vector3 m_Pipet20OriginPos = Vector3.zero;
    private Vector3 m_PipetOriginRotate = new Vector3(65.0f, 0.0f, 0.0f);

    /// <summary>
    /// Set when the move to the tip box starts, so a second click does not replay the clip; cleared
    /// once the pipette is back on its stand and in FinalizeSubStage.
    /// </summary>
    private bool m_isSelectPipette = false;
    /// <summary>
    /// True while a plunger coroutine is running, so plunger clicks during the movement are
    /// ignored; each Completed… plunger handler clears it.
    /// </summary>
    private bool m_isMovePlunger = false;
    private bool m_isMove = false;
    /// <summary>
    /// Per-pipette tip-mounted flags, created all false in PrepareSubstage and read through
    /// GetMountCheck and GetCurrentPipetteMountCheck.
    /// </summary>
    private bool[] m_Mount;
    private bool m_isMount;
    /// <summary>
    /// Per-pipette volume-lock flags, created all true in PrepareSubstage and flipped by
    /// SetVolumeLock.
    /// </summary>
    private bool[] m_VolumeLock;
    /// <summary>
    /// Current step of the exercise; MountPipetteTips rejects a tip box click unless this is
    /// PIPETTE_ON_TIPSBOX_CLICK, and CompletedPipetVolume uses it to decide whether to remove the
    /// volume control.
    /// </summary>
    private PipetteStageStatus m_State;
    /// <summary>
    /// One-shot step-finished callback; CompleteAction runs it once and then clears it.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction;

    /// <summary>
    /// Name keys searched by GetSelectedObj; a command resolves to the first key it contains.
    /// </summary>
    private List<string> m_ObjectNameList = new List<string>();
    private bool m_InteractionMode = true;
    /// <summary>
    /// Object touched by the latest HighlightObj call, enabled or not; the volume and plunger
    /// completion handlers act on it.
    /// </summary>
    private GameObject m_CurrentUseObject = null;

    /// <summary>
    /// Volume the user is expected to dial in, compared in CompletedPipetVolume; -1 until a
    /// volume-lock step sets it.
    /// </summary>
    private int m_PipetteVolumeValue = -1;
    /// <summary>
    /// Travel time in seconds of the tip ejector button in each direction.
    /// </summary>
    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
    private string DEFAULT_VOLUME_VAULE_PIPETTE20 = "20.00";   // 피펫20 기본 볼륨 값

    /// <summary>
    /// Ejector button state; Press frees the mounted tip to fall, and None parks the tip in the
    /// waste basket and sends the pipette back.
    /// </summary>
    private Pipette_Ejector_Stat m_PipetEjectorState = Pipette_Ejector_Stat.None;

    /// <summary>
    /// Must run before any step. It resets the ejector and stage state, registers the name keys,
    /// records the pipette's start position, locks the instruments, fills the beakers and hooks up
    /// the warning popup's close button.
    /// </summary>
    public void PrepareSubstage() {
		m_PipetEjectorState = Pipette_Ejector_Stat.None;
        SetStageStatus(PipetteStageStatus.PREPARE_SUBSTAGE);

        // Names are appended on every call; GetSelectedObj stops at the first contained name, so
        // repeated entries do not change which object is chosen.
        m_ObjectNameList.Add("Beaker1000ml_3");
        m_ObjectNameList.Add("Beaker1000ml_4");

        m_ObjectNameList.Add("Pipette20");
        m_ObjectNameList.Add("Digital_Pipet_Button1");
        m_ObjectNameList.Add("Volume lock1");

        m_ObjectNameList.Add("Pipette Yellow Tips Box");
        m_ObjectNameList.Add("Pipette Blue Tips Box");
        m_ObjectNameList.Add("Pipette GreenBlue Tips Box");

        // Captured before anything moves; MovePipetToPipetStand later uses it as the end of the
        // return spline.
        if(m_Pipette.Length > 0)
            m_Pipet20OriginPos = m_Pipette[0].transform.position;

        // Turns off dragging and colliders on every instrument group, and the next line turns the
        // sample group's root collider back on.
        EnableExperimentalInstrument(false);

        EnableObjectsMeshCollider(m_SampleGroup, true);

        m_Mount = new bool[m_Pipette.Length];
        for (int i = 0; i < m_Pipette.Length; i++) {
            m_Mount[i] = false;
        }

        m_VolumeLock = new bool[m_Pipette.Length];
        for (int i = 0; i < m_Pipette.Length; i++) {
            m_VolumeLock[i] = true;
        }

#region Initializing
        #region Glassware Level Setting.
        // The sample beaker (index 0) is placed on stage position 0 and filled to level 0.7, and
        // the target beaker (index 1) is placed on stage position 1 with level 0, so a transfer
        // starts from a full and an empty beaker.
        if (m_Beaker1000ml.Length >= 0) {
            liquid_Beaker1000ml_4 = GetBeaker(0).transform.GetChild(0).GetComponent<LiquidVolume>();
            GetBeaker(0).transform.position = m_StagePosition[0].transform.position;
            liquid_Beaker1000ml_4.level = 0.7f;

            liquid_Beaker1000ml_3 = GetBeaker(1).transform.GetChild(0).GetComponent<LiquidVolume>();
            GetBeaker(1).transform.position = m_StagePosition[1].transform.position;
            liquid_Beaker1000ml_3.level = 0f;
        }
#endregion

        // Volume text 0 belongs to the pipette at index 0, the only one that has a default string
        // here.
        m_PipetteVolumeText[0].GetComponent<Text>().text = DEFAULT_VOLUME_VAULE_PIPETTE20; // 피펫 볼륨 텍스트를 기본 값으로 초기화 한다.
#endregion

        Button m_Button = m_MessageButtonObj.GetComponent<Button>();
        // Paired with RemoveListener in FinalizeSubStage, so each prepare and finalize cycle
        // leaves at most one listener added here.
        m_Button.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Undoes PrepareSubstage: it halts running motion, returns pipettes and beakers, removes added
    /// components and tips, and resets texts and listeners.
    /// </summary>
    public void FinalizeSubStage() {
		m_PipetEjectorState = Pipette_Ejector_Stat.None;
        SetStageStatus(PipetteStageStatus.FINALIZE_SUBSTAGE);
        m_Pipet20OriginPos = Vector3.zero;

        // Stopping coroutines first keeps a running plunger or rotation coroutine from calling
        // m_CompletionHandler or CompleteAction after the objects have been reset.
        StopAllCoroutines();

        HighlighterInteraction.TriggerAllOff();

        if (m_Pipette.Length >= 0) {
            for (int i = 0; i < m_Pipette.Length; i++) {
                // The PipetteControl that was found is the one destroyed.
                if (m_Pipette[i].GetComponent<PipetteControl>() != null) {
                    Destroy(m_Pipette[i].GetComponent<PipetteControl>());
                }

                // Each pipette gets the exact position and rotation of its stand marker, undoing
                // any tween or animation offset.
                m_Pipette[i].transform.position = m_PipetteOnSatndPosition[i].transform.position;
                m_Pipette[i].transform.rotation = m_PipetteOnSatndPosition[i].transform.rotation;
                
                // Tips mounted in CompletedAni are reparented under the pipette, so finding the
                // child removes any tip still attached.
                Transform pipateTips = m_Pipette[i].transform.Find("Pipette_Tips");
                if (pipateTips != null) Destroy(pipateTips.gameObject);
            }

            SetPipetteStatus(Pipette_Stat.None);
            SetSelectPipette(null);
            m_isSelectPipette = false;
        }

#region Finalizing
        #region Glassware Level Setting.

        // Both beakers are emptied and sent to entries 8 and 7 of the shared ObjectLocationControl
        // position list, and their click controls are removed at once.
        if (m_Beaker1000ml.Length >= 0) {
            liquid_Beaker1000ml_4 = GetBeaker(0).transform.GetChild(0).GetComponent<LiquidVolume>();
            GetBeaker(0).transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[8];
            liquid_Beaker1000ml_4.level = 0f;

            liquid_Beaker1000ml_3 = GetBeaker(1).transform.GetChild(0).GetComponent<LiquidVolume>();
            GetBeaker(1).transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[7];
            liquid_Beaker1000ml_3.level = 0f;

            for (int i = 0; i < m_Beaker1000ml.Length; i++) {
                if (GetBeaker(i).GetComponent<SubStageObjectClickControl>() != null)
                    DestroyImmediate(GetBeaker(i).GetComponent<SubStageObjectClickControl>());
            }
        }
        #region Destory PipetTip Ejector Button
        // The ejector control is added when the waste basket is clicked and normally removed after
        // the pipette reaches its stand; this removes it if the exercise stops earlier.
        DestroyPipetTipEjectorButtonControl(m_PipetEjectButtonObj);
        #endregion
        #endregion

        #region Reset PipetVolume Text
        m_PipetteVolumeText[0].GetComponent<Text>().text = DEFAULT_VOLUME_VAULE_PIPETTE20;
        #endregion
#endregion

        Button m_Button = m_MessageButtonObj.GetComponent<Button>();
        m_Button.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// The action runs once at the next CompleteAction and is then cleared, so a new one must be
    /// registered for each step.
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction) {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// 다른 상황에서 오브젝트 사용을 제한하고 .  이 과정을 막으면 실험초기에 층 등이 날아간다.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable) {
        // Each of these five group fields must be assigned; every group's root collider is
        // switched by EnableObjectsMeshCollider.
        List<GameObject> objList = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup };

        foreach (var targetObj in objList) {
            EnableObjectsMeshCollider(targetObj, enable);
            for (int i = 0; i < targetObj.transform.childCount; i++) {
                GameObject childObj = targetObj.transform.GetChild(i).gameObject;

                var objDragController = childObj.GetComponent<ObjectDragControl>();
                var meshCollider = childObj.GetComponent<MeshCollider>();

                // Only direct children that have both an ObjectDragControl and a MeshCollider are
                // switched; deeper descendants are not visited.
                if (!objDragController || !meshCollider) continue;
                objDragController.enabled = enable;
                meshCollider.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Receives a completion key. Most keys simply finish the current step, "Pipette20TipMount"
    /// only attaches the tip, and the stand key also clears the selection.
    /// </summary>
    public void CompletedAni(string stat) {
        switch (stat) {
            case ("Pipette20MoveToTipBox"): {
                CompleteAction();
            }
            break;
            case ("Pipette20TipMounted"): {

                CompleteAction();
            }
            break;
            case ("Pipette20TipMount"): {
                // pipette tip > mounting OK
                GameObject objPipetteTip = GetPipetteTips().transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
                GameObject objPipetteTipStand = GetPipetteTips().transform.GetChild(1).gameObject;

                objPipetteTip.transform.parent = GetSelectPipette().transform;
                objPipetteTip.transform.localPosition = new Vector3(0.0f, 0.0f, 0.167f);
            }
            break;
            case ("Pipette20MoveToSampleBeaker"): {
                CompleteAction();
            }
            break;

            case ("Pipette20MoveToTargetBeaker"): {
                CompleteAction();
            }
            break;

            // Back on the stand: the pipette status, stage status, mount flag and selection are
            // all cleared, so the next exercise step begins from pipette selection again.
            case ("Pipette20MoveToPipetteStand"): {
                SetPipetteStatus(Pipette_Stat.None);
                SetStageStatus(PipetteStageStatus.PREPARE_SUBSTAGE);
                SetMountCheck(GetSelectPipette(), false);
                SetSelectPipette(null);

                m_isSelectPipette = false;

                CompleteAction();
            }
            break;
        }
    }

    #region Function from Mouse event machine
    /// <summary>
    /// 피펫 팁 교환 작업 행위를 시작한다.
    /// </summary>
    /// <param name="obj"></param>
    public void StartMoveToTipsBox(GameObject obj) {
        // Recording the pipette here lets the later tip box, plunger and beaker steps find it
        // through GetSelectPipette.
        SetSelectPipette(obj);
        SetStageStatus(PipetteStageStatus.PIPETTE_CLICK);

        HighlightObj(obj, true, CompleteHighLight);
    }

    /// <summary>
    /// 팁교환 코드 실행시작
    /// </summary>
    public void StartMountPipetteTips(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_ON_TIPSBOX_CLICK);

        switch (obj.name) {
            case "Pipette20":
            HighlightObj(m_PipetteTipsBox[0], true, CompleteHighLight);
            break;
        }
    }

    /// <summary>
    /// Pipette 볼륨을 일정 값 고정을 하기 위한 영역
    /// </summary>
    public void StartSetVolumeLockUnlockSelectedPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_VOLUME_LOCK_CLICK);

        switch (obj.name) {
            case "Pipette20": {
                    // 15 is the volume CompletedPipetVolume will require; the lock button
                    // highlighted next gets a PipetVolumeControl through HighlightObj.
                    m_PipetteVolumeValue = 15;
                    HighlightObj(m_PipetteLockButton[0], true, CompleteHighLight);
                }
                break;
        }
    }

    /// <summary>
    /// Pipette 볼륨을 사용자 입력으로 조정 하기 위한 영역
    /// </summary>
    public void StartSettingVolumeSelectedPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_ON_TIPSBOX_CLICK);

        HighlightObj(obj, true, CompleteHighLight);
    }

    public void StartMoveToBeaker(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_ON_SAMPLE);

        HighlightObj(obj, true, CompleteHighLight);
    }

    /// <summary>
    /// 1단계 흡입 명령 시작
    /// </summary>
    public void StartSetFirstStopSelectedPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_1ST_STOP);

        switch (obj.name) {
            case "Pipette20": {
                    HighlightObj(m_PipetteButton[0], true, CompleteHighLight);
                }
                break;
        }
    }

    /// <summary>
    /// 1단계 토출 명령 시작
    /// </summary>
    public void StartSetFirstReleasePositionSetPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_1ST_RELEASE_POSITION);

        switch (obj.name) {
            case "Pipette20": {
                    HighlightObj(m_PipetteButton[0], true, CompleteHighLight);
                }
                break;
        }
    }

    /// <summary>
    /// 2단계 흡입 명령 시작
    /// </summary>
    public void StartSetSecondStopSelectedPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_2ND_STOP);

        switch (obj.name) {
            case "Pipette20": {
                    HighlightObj(m_PipetteButton[0], true, CompleteHighLight);
                }
                break;
        }
    }

    /// <summary>
    /// 2단계 토출 명령 시작
    /// </summary>
    public void StartSetSecondReleasePositionSetPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_2ND_RELEASE_POSITION);

        switch (obj.name) {
            case "Pipette20": {
                    HighlightObj(m_PipetteButton[0], true, CompleteHighLight);
                }
                break;
        }
    }

    /// <summary>
    /// 사용한 피펫을 폐기통에 버린다.
    /// </summary>
    public void MovePipetToWasteBasket() {
        SetStageStatus(PipetteStageStatus.MOVE_PIPET_TO_WASTEBASK);

        HighlightObj(m_WasteBasketObj, true, CompleteHighLight);
    }

    /// <summary>
    /// 피펫팁 이젝트 버튼 클릭하는 시점
    /// </summary>
    public void EjectPipetTip() {
        SetStageStatus(PipetteStageStatus.EJECT_PIPETTIP);
        HighlightObj(m_PipetEjectButtonObj, true, CompleteHighLight);
    }

    /// <summary>
    /// Pipette을 PipetteTips 위치로 옮기는 function
    /// </summary>
    /// <param name="obj"></param>
    public void MoveToTipsBox(GameObject obj) {
        SetSelectPipette(obj);

        // The flag stays set until the pipette returns to its stand, so repeated clicks play the
        // move clip only once.
        if (!m_isSelectPipette) {
            m_isSelectPipette = true;
            switch (obj.name) {
                case "Pipette20":
                obj.GetComponent<Animation>().Play("Pipette20_MoveToTipBox");
                break;
            }
        }
    }

    /// <summary>
    /// PipetteTips를 Mount 하는 function
    /// </summary>
    public void MountPipetteTips(GameObject obj) {
        // Only StartMountPipetteTips sets PIPETTE_ON_TIPSBOX_CLICK; in any other state a warning
        // popup opens and nothing is mounted.
        if (GetStageStatus() != PipetteStageStatus.PIPETTE_ON_TIPSBOX_CLICK) {
            m_WarningMessageBoxObj.SetActive(true);

            if (m_MessageTextObj) {
                Text text = m_MessageTextObj.GetComponent<Text>();
                text.text = "사용할 피펫이 선택되지 않았습니다. 사용할 피펫을 선택한 후에 피펫팁을 장착할 수 있습니다.";
            }

            return;
        }

        // Tip box compatibility: Blue is accepted only for "Pipette1000", GreenBlue only for
        // "Pipette5000", and Yellow for any pipette except those two. For example, Pipette20 with
        // the Yellow box passes and reaches the mount clip below.
        switch (obj.name) {
            case "Pipette Blue Tips Box":
            if (GetSelectPipette().name != "Pipette1000") {
                m_WarningMessageBoxObj.SetActive(true);

                if (m_MessageTextObj) {
                    Text text = m_MessageTextObj.GetComponent<Text>();
                    text.text = "선택된 마이크로 피펫에 장착할 수 없는 피펫팁을 선택했습니다.";
                    return;
                }
            }
            break;
            case "Pipette Yellow Tips Box":
            if (GetSelectPipette().name == "Pipette1000" || GetSelectPipette().name == "Pipette5000") {
                m_WarningMessageBoxObj.SetActive(true);

                if (m_MessageTextObj) {
                    Text text = m_MessageTextObj.GetComponent<Text>();
                    text.text = "선택된 마이크로 피펫에 장착할 수 없는 피펫팁을 선택했습니다.";
                    return;
                }
            }
            break;
            case "Pipette GreenBlue Tips Box":
            if (GetSelectPipette().name != "Pipette5000") {
                m_WarningMessageBoxObj.SetActive(true);

                if (m_MessageTextObj) {
                    Text text = m_MessageTextObj.GetComponent<Text>();
                    text.text = "선택된 마이크로 피펫에 장착할 수 없는 피펫팁을 선택했습니다.";
                    return;
                }
            }
            break;
        }

        // Only "Pipette20" has a mount clip; the tip reparenting itself happens when CompletedAni
        // receives "Pipette20TipMount".
        switch (GetSelectPipette().name) {
            case "Pipette20": {
                GetSelectPipette().GetComponent<Animation>().Play("Pipette20TipMount");
            }
            break;
        }
    }

    /// <summary>
    /// Pihette_Lock 버튼 제어
    /// </summary>
    public void SetVolumeLockUnlockSelectedPipette(GameObject obj) {
        // Unknown names keep -1, which SetVolumeLock ignores because of its range check.
        int selectIndex = -1;

        switch (obj.name) {
            case "Volume lock1": {
                    selectIndex = 0;
                }
                break;
        }

        SetVolumeLock(selectIndex);
        SetStageStatus(PipetteStageStatus.PIPETTE_VOLUME_LOCK_CLICK);
    }

    /// <summary>
    /// Pihette 볼륨 설정
    /// </summary>
    /// <param name="obj"></param>
    public void SettingVolumeSelectedPipette(GameObject obj) {
        SetStageStatus(PipetteStageStatus.PIPETTE_VOLUME_SETTING);
    }

    /// <summary>
    /// target용 비커, 시료용 비커로 피펫을 이동
    /// </summary>
    public void MoveToBeaker(GameObject obj) {
        // The pipette is reparented under the second child of m_PipetteParent before the move clip
        // starts.
        GetSelectPipette().transform.parent = m_PipetteParent.transform.GetChild(1).gameObject.transform;

        switch (obj.name) {
            case "Beaker1000ml_3": { // Target으로
                    switch (GetSelectPipette().name) {
                        case "Pipette20": {
                                GetSelectPipette().GetComponent<Animation>().Play("Pipette20_MoveToTargetBeaker");
                            }
                            break;
                    }
                }
                break;

            case "Beaker1000ml_4": { // Sample to Target
                    switch (GetSelectPipette().name) {
                        case "Pipette20": {
                                GetSelectPipette().GetComponent<Animation>().Play("Pipette20_MoveToSampleBeaker");
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 피펫의 1단계 Plunger 위치 고정
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj) {
        // Each plunger method shares this shape: ignore the call if a plunger is moving, choose
        // the completion through SetHandler, then slide the plunger (the pipette's first child)
        // along local z.
        if (!m_isMovePlunger) {
            m_isMovePlunger = true;
            GameObject objPlunger = GetSelectPipette().transform.GetChild(0).gameObject;
            Vector3 beforeLocalPos = objPlunger.transform.localPosition;
            // First stop pushes the plunger 0.021 along local z; for example z 0.100 becomes
            // 0.121, and SetFirstReleasePositionSetPipette subtracts the same 0.021 to bring it
            // back to 0.100.
            Vector3 afterLocalPos = new Vector3(objPlunger.transform.localPosition.x, objPlunger.transform.localPosition.y, objPlunger.transform.localPosition.z + 0.021f);

            SetHandler(CompletedFirstStop);

            StartCoroutine(PlungerButtonMove(objPlunger, true, beforeLocalPos, afterLocalPos, m_DefaultTransitionTime));
        }
    }

    /// <summary>
    /// Marks the first stop without calling CompleteAction, so the step stays open until the
    /// release that follows.
    /// </summary>
    private void CompletedFirstStop() {
        m_isMovePlunger = false;
        SetPipetteStatus(Pipette_Stat.FirstStop);
    }

    /// <summary>
    /// 피펫의 1단계 Plunger 위치 내보내기
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj) {
        if (!m_isMovePlunger) {
            m_isMovePlunger = true;
            GameObject objPlunger = GetSelectPipette().transform.GetChild(0).gameObject;
            Vector3 beforeLocalPos = objPlunger.transform.localPosition;
            Vector3 afterLocalPos = new Vector3(objPlunger.transform.localPosition.x, objPlunger.transform.localPosition.y, objPlunger.transform.localPosition.z - 0.021f);

            SetHandler(CompletedFirstReleasePosition);

            StartCoroutine(PlungerButtonMove(objPlunger, true, beforeLocalPos, afterLocalPos, m_DefaultTransitionTime));
        }
    }

    /// <summary>
    /// Release finishes the step: it removes the highlight and the button's
    /// PipetPlungerButtonControl, which assumes m_CurrentUseObject is still the plunger button
    /// highlighted for this step.
    /// </summary>
    private void CompletedFirstReleasePosition() {
        m_isMovePlunger = false;
        SetPipetteStatus(Pipette_Stat.ReleasePosition);

        HighlightObj(m_CurrentUseObject, false); // 사용자 임의로 넣어둔다.
        DestroyImmediate(m_CurrentUseObject.GetComponent<PipetPlungerButtonControl>());

        CompleteAction();
    }

    /// <summary>
    /// 피펫의 2단계 Plunger 위치 고정
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj) {
        if (!m_isMovePlunger) {
            m_isMovePlunger = true;
            GameObject objPlunger = GetSelectPipette().transform.GetChild(0).gameObject;
            Vector3 beforeLocalPos = objPlunger.transform.localPosition;
            // Second stop travels 0.025, deeper than the 0.021 first stop; the matching release
            // subtracts 0.025.
            Vector3 afterLocalPos = new Vector3(objPlunger.transform.localPosition.x, objPlunger.transform.localPosition.y, objPlunger.transform.localPosition.z + 0.025f);

            SetHandler(CompletedSecondStop);

            StartCoroutine(PlungerButtonMove(objPlunger, true, beforeLocalPos, afterLocalPos, m_DefaultTransitionTime));
        }
    }

    /// <summary>
    /// Like the first stop, this records the status only; the second release calls CompleteAction.
    /// </summary>
    private void CompletedSecondStop() {
        m_isMovePlunger = false;
        SetPipetteStatus(Pipette_Stat.SecondStop);
    }

    /// <summary>
    /// 피펫의 2단계 Plunger 위치 내보내기
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj) {
        if (!m_isMovePlunger) {
            m_isMovePlunger = true;
            GameObject objPlunger = GetSelectPipette().transform.GetChild(0).gameObject;
            Vector3 beforeLocalPos = objPlunger.transform.localPosition;
            Vector3 afterLocalPos = new Vector3(objPlunger.transform.localPosition.x, objPlunger.transform.localPosition.y, objPlunger.transform.localPosition.z - 0.025f);

            SetHandler(CompletedSecondReleasePosition);

            StartCoroutine(PlungerButtonMove(objPlunger, true, beforeLocalPos, afterLocalPos, m_DefaultTransitionTime));
        }
    }

    /// <summary>
    /// Unlike the first release, this leaves the pipette status at SecondStop while it clears the
    /// button highlight and its plunger control and completes the step.
    /// </summary>
    private void CompletedSecondReleasePosition() {
        m_isMovePlunger = false;

        HighlightObj(m_CurrentUseObject, false); // 사용자 임의로 넣어둔다.
        DestroyImmediate(m_CurrentUseObject.GetComponent<PipetPlungerButtonControl>());

        CompleteAction();
    }

    /// <summary>
    /// Pipette을 PipetteStand 위치로 옮기는 function
    /// </summary>
    public void MoveToPipetteStand() {
        switch (GetSelectPipette().name) {
            case "Pipette20":
            GetSelectPipette().GetComponent<Animation>().Play("Pipette20_MoveToPipetteStand");
            break;
        }

        // Any tip still mounted is destroyed at once while the return clip starts playing.
        var pipetteTip = GetSelectPipette().transform.Find("Pipette_Tips");
        if (pipetteTip == null) return;
        GameObject objTip = pipetteTip.gameObject;
        Destroy(objTip);
    }
    #endregion

    /// <summary>
    /// Resolves a command string to a scene object by substring. For example, a command containing
    /// "Volume lock1" returns m_PipetteLockButton[0]; a command with no known name logs a warning
    /// and returns null.
    /// </summary>
    public GameObject GetSelectedObj(string command) {
        GameObject selectedObj = null;
        string objKey = string.Empty;

        foreach (var it in m_ObjectNameList) {
            if (command.Contains(it)) {
                objKey = it;
                break;
            }
        }

        switch (objKey) {
            case "Beaker1000ml_3":
            selectedObj = m_Beaker1000ml[1];
            break;
            case "Beaker1000ml_4":
            selectedObj = m_Beaker1000ml[0];
            break;
            case "Pipette20":
            selectedObj = m_Pipette[0];
            break;
            case "Digital_Pipet_Button1":
            selectedObj = m_PipetteButton[0];
            break;
            case "Volume lock1":
            selectedObj = m_PipetteLockButton[0];
            break;
            case "Pipette Yellow Tips Box":
            selectedObj = m_PipetteTipsBox[0];
            break;
            case "Pipette Blue Tips Box":
            selectedObj = m_PipetteTipsBox[1];
            break;
            case "Pipette GreenBlue Tips Box":
            selectedObj = m_PipetteTipsBox[2];
            break;
            default:
            Debug.LogWarning("SubStagePipette(GetSelectedObj) - Invalid Command");
            break;
        }

        return selectedObj;
    }

    public void EnableObjectsClickController(GameObject obj, bool enable) {
        if (enable == true) {
            // The click control is added once and reused; it gets a reference to this stage object
            // every time, including when it already existed.
            if (obj.GetComponent<SubStageObjectClickControl>() == null) {
                obj.AddComponent<SubStageObjectClickControl>();
            }

            obj.GetComponent<SubStageObjectClickControl>().PipetteObj = gameObject;
        } else {
            if (obj.GetComponent<SubStageObjectClickControl>() != null) {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
    }

    public void EnableObjectsMeshCollider(GameObject obj, bool enable) {
        // Enabling adds a MeshCollider when none exists, otherwise it re-enables the existing one;
        // disabling never adds one.
        if (enable == true) {
            if (obj.GetComponent<MeshCollider>() == null) {
                obj.AddComponent<MeshCollider>();
            } else {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        } else {
            if (obj.GetComponent<MeshCollider>() != null) {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

    /// <summary>
    /// Pipett volume 변경하기 위한 script
    /// </summary>
    private void EnablePipetVolumeControl(GameObject obj, bool enable) {
        if (obj == null) return;

        if (enable == true) {
            // The volume control lives on the parent of the given object (the lock button's
            // parent), and its result is reported to CompletedPipetVolume.
            PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
            if (pipetVolumeControl == null) {
                pipetVolumeControl = obj.transform.parent.gameObject.AddComponent<PipetVolumeControl>();
            }

            pipetVolumeControl.SetCallback(CompletedPipetVolume);
        } else {
            if (obj == null) return;

            PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
            if (pipetVolumeControl != null) Destroy(pipetVolumeControl);
        }
    }

    /// <summary>
    /// Pipette Plunger 조정하기 위한 script
    /// </summary>
    private void EnablePipetPlungerButtonControl(GameObject obj, bool enable) {
        if (obj == null) return;

        if (enable == true) {
            if (obj == null) return;

            // Any PipetteWheelControl on the button is disabled while the
            // PipetPlungerButtonControl is attached.
            PipetteWheelControl pipetPlungerControl = obj.transform.GetComponent<PipetteWheelControl>();
            if (pipetPlungerControl != null)
                pipetPlungerControl.enabled = false;

            PipetPlungerButtonControl pipetPlungerButtonControl = obj.transform.GetComponent<PipetPlungerButtonControl>();

            if (pipetPlungerButtonControl == null) {
                pipetPlungerButtonControl = obj.transform.gameObject.AddComponent<PipetPlungerButtonControl>();
            }

            pipetPlungerButtonControl.SubStagePipette = gameObject.GetComponent<SubStagePipette>();
        } else {
            if (obj == null) return;

            PipetPlungerButtonControl pipetPlungerButtonControl = obj.GetComponent<PipetPlungerButtonControl>();

            if (pipetPlungerButtonControl) {
                Destroy(pipetPlungerButtonControl);
            }
        }
    }

    private void AddPipetTipEjectorButtonControl(GameObject obj) {
        if (obj == null) return;

        PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();

        if (pipetTipEjectorButtonControl == null) {
            pipetTipEjectorButtonControl = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
        }
    }

    private void DestroyPipetTipEjectorButtonControl(GameObject obj) {
        if (obj == null) return;

        PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();

        if (pipetTipEjectorButtonControl) {
            Destroy(pipetTipEjectorButtonControl);
        }
    }

    public void CompletedPipetVolume(int value) {
        // A wrong value keeps the step open and highlights the same object again; the popup text
        // exists only for an expected 15. For example, expecting 15 and receiving 20 shows the
        // warning, while receiving 15 removes the highlight and finishes the step.
        if (value != m_PipetteVolumeValue) {
            // 볼륨 세팅이 실패하면 경고 메세지 박스를 띄워
            m_WarningMessageBoxObj.SetActive(true);

            if (m_MessageTextObj) {
                switch (m_PipetteVolumeValue) {
                    case 15: {
                            Text text = m_MessageTextObj.GetComponent<Text>();
                            text.text = "설정한 값이 15㎕가 아닙니다. 다시 설정해 주세요.";
                        }break;
                    default:
                    break;
                }
            }

            HighlightObj(m_CurrentUseObject, true);
            return;
        }

        HighlightObj(m_CurrentUseObject, false);

        // The volume control is removed only in the two volume states; in other states it stays
        // attached after completion.
        switch (m_State) {
            case PipetteStageStatus.PIPETTE_VOLUME_LOCK_CLICK:
            case PipetteStageStatus.PIPETTE_VOLUME_SETTING:
                EnablePipetVolumeControl(m_CurrentUseObject, false);
            break;
        }

        CompleteAction();
    }

    public void OnClickWarningPopupCloseButton() {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// 부풀림효과 (Edge thickness)
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable = true, System.Action<GameObject> callback = null) {
        // Every object passed here must carry a Highlighter component; the tween flag follows the
        // enabled flag.
        var highlighter = obj.GetComponent<Highlighter>();

        highlighter.enabled = enable ? true : false;
        highlighter.tween = enable ? true : false;
        // Recorded even when the highlight is being turned off, so later handlers act on whatever
        // was touched last.
        m_CurrentUseObject = obj;

        if (!enable) return;

        // Which components make the object interactive depends on its name: click controls and
        // colliders for the pipette, beakers and tip boxes, a plunger control for the button, a
        // volume control for the lock, and a click control only for the waste basket.
        if (m_InteractionMode) {
            switch (obj.name) {
                case "Pipette20":
                EnableObjectsClickController(obj, true);
                EnableObjectsMeshCollider(obj, true);
                break;
                case "Beaker1000ml_3":
                case "Beaker1000ml_4":
                EnableObjectsClickController(obj, true);
                EnableObjectsMeshCollider(obj, true);
                break;
                case "Digital_Pipet_Button1":
                EnablePipetPlungerButtonControl(obj, true);
                EnableObjectsMeshCollider(obj, true);
                break;
                case "Volume lock1":
                EnablePipetVolumeControl(obj, true);
                break;
                case "Pipette Yellow Tips Box":
                case "Pipette Blue Tips Box":
                case "Pipette GreenBlue Tips Box":
                EnableObjectsClickController(obj, true);
                EnableObjectsMeshCollider(obj, true);
                break;
                case "WasteBasket":
                EnableObjectsClickController(obj, true);
                break;
            }
        }
    }

    private void CompleteHighLight(GameObject obj) {
        HighlightObj(obj, false);
    }

    /// <summary>
    /// Dispatch point for clicked objects; it clears the highlight, runs the action chosen by name,
    /// then removes the click control.
    /// </summary>
    public void OnClickEvent(GameObject obj) {
        // at release mode
        //   SubStageObjectClickControl.cs 가 컴포넌트에 존재하면 실행한다.
        //   Object 색깔 변경이랑, Blink 기능 off
        //   액션코드 실행한다.....

        HighlightObj(obj, false);

        switch (obj.name) {
            case "Pipette20": {
                MoveToTipsBox(obj);
            }
            break;
            case "Beaker1000ml_3": case "Beaker1000ml_4": {
                MoveToBeaker(obj);
            }
            break;
            case "Pipette Yellow Tips Box": case "Pipette Blue Tips Box": case "Pipette GreenBlue Tips Box": {
                MountPipetteTips(obj);
            }
            break;
            case "WasteBasket": {

                // The waste basket click tweens pipette 0 to the basket's ready position and arms
                // the ejector button, so the tip can be ejected once the pipette is there.
                MovePipetToWasteBasket(m_Pipette[0], obj, m_PipetSpline, MovePipetToWasteBasketComplete);

                AddPipetTipEjectorButtonControl(m_PipetEjectButtonObj);
            }
            break;
        }
        // Removing the click control makes each highlight accept a single click; the object must
        // be highlighted again before it responds to another click.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    private delegate void CompleteHandler();
    /// <summary>
    /// Only one completion slot exists, so the latest SetHandler call decides what the bool-flagged
    /// PlungerButtonMove invokes when it finishes.
    /// </summary>
    private void SetHandler(CompleteHandler handler) {
        m_CompletionHandler = handler;
    }

    public void SetStageStatus(PipetteStageStatus m_Value) {
        m_State = m_Value;
    }

    public PipetteStageStatus GetStageStatus() {
        return m_State;
    }


	void Start() {}

	/// <summary>
	/// Adds a PipetteControl to each pipette that lacks one; FinalizeSubStage removes these
	/// components.
	/// </summary>
	void SetScript() {
        if(m_Pipette.Length < 0)
            return;

		for (int i = 0; i < m_Pipette.Length; i++) {
			if(m_Pipette[i].GetComponent<PipetteControl>() == null) // 스크립트가 없으면 추가시켜라
				m_Pipette[i].AddComponent<PipetteControl>();
		}
	}

	public GameObject GetPipetteList(int index) {
		return m_Pipette[index];
	}

	public GameObject GetBeaker(int index) {
		return m_Beaker1000ml[index];
	}

	/// <summary>
	/// Only "Pipette20" selects a tip group (group 0); for any other selected pipette the previous
	/// m_PipetteTips value is returned as is.
	/// </summary>
	public GameObject GetPipetteTips() {
        if (GetSelectPipette() == null) return null;

        var pipette = GetSelectPipette();
        switch (pipette.name) {
            case "Pipette20":
            m_PipetteTips = m_PipetteTipsGroup[0];
            break;
        }

		return m_PipetteTips;
	}

    public void SetSelectPipette(GameObject m_Obj) {
        if (m_Obj == null) {
            m_SelectPipette = null;
            return;
        }

        m_SelectPipette = m_Obj;
    }

    public GameObject GetSelectPipette() {
		return m_SelectPipette;
	}

    /// <summary>
    /// Only "Pipette20" maps to a slot (index 0) in the mount flags.
    /// </summary>
    public void SetMountCheck(GameObject m_gameObject, bool stat) {
        if (m_gameObject == null) return;

        int index = -1;

        switch (m_gameObject.name) {
            case "Pipette20":
            index = 0;
            break;
        }

        m_Mount[index] = stat;
    }

    /// <summary>
    /// This overload flips the flag instead of setting it.
    /// </summary>
    public void SetMountCheck(int index) {
        m_Mount[index] = !m_Mount[index];
    }

	public bool GetMountCheck(int index) {
		return m_Mount[index];
	}

    /// <summary>
    /// Returns false with a logged warning when no pipette is selected; otherwise it reads the
    /// mount flag of the selected pipette.
    /// </summary>
    public bool GetCurrentPipetteMountCheck() {
        int index = -1;

        if (GetSelectPipette() == null) {
            Debug.LogWarning("<color=red> 선택된 마이크로 피펫이 없습니다.</color> ");
            return false;
        }

        switch (GetSelectPipette().name) {
            case "Pipette20": {
                    index = 0;
                }
                break;
        }

        return GetMountCheck(index);
    }

    /// <summary>
    /// Flips the lock flag for valid indices; -1 or any index outside the array is ignored.
    /// </summary>
    public void SetVolumeLock(int index) {
        if (index >= 0 && index < m_VolumeLock.Length)
            m_VolumeLock[index] = !m_VolumeLock[index];
    }

    public bool GetVolumeLock(int index) {
        return m_VolumeLock[index];
    }

    public void SetMoveStatus(bool Stat) {
        m_isMove = Stat;
    }

    public bool GetMoveStatus() {
        return m_isMove;
    }

    public void SetPipetteStatus(Pipette_Stat Stat) {
        m_PipetteStat = Stat;
    }

    /// <summary>
    /// Press half of the ejector: the button slides +0.01 along local z over 0.5 seconds, and only
    /// after that does the state become Press.
    /// </summary>
    public void SetTipEjectButtonPressEvent(GameObject obj) {
        var pipette = m_Pipette[0];
        if (pipette == null) return;

        var plunger = pipette.transform.GetChild(0).gameObject;
        var beforeLocalPos = obj.transform.localPosition;
        var afterLocalPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, beforeLocalPos, afterLocalPos, m_PipetVolumeButtonFirstStopDownTime, () => {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }

    /// <summary>
    /// Release half: the button returns by 0.01 and then the state goes back to None, which parks
    /// the tip and sends the pipette to its stand. The highlight is removed right away, before the
    /// slide finishes.
    /// </summary>
    public void SetTipEjectButtonReleaseEvent(GameObject obj) {
        var beforeLocalPos = obj.transform.localPosition;
        var afterLocalPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, beforeLocalPos, afterLocalPos, m_PipetVolumeButtonFirstStopDownTime, () => {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));

        HighlightObj(m_PipetEjectButtonObj, false);
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus() {
        return m_PipetEjectorState;
    }

    /// <summary>
    /// 팁  Ejector 버튼 눌 러지 는지  확인
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state) {
        // All ejector handling acts on pipette 0, and both branches expect a child named
        // "Pipette_Tips" under it.
        var pipette = (m_Pipette.Length > 0) ? m_Pipette[0] : null;

        if (pipette == null) return;

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState) {
            // Making the tip's Rigidbody non-kinematic hands it to the physics simulation so it
            // can drop from the pipette.
            case Pipette_Ejector_Stat.Press:
            Transform tip = pipette.transform.Find("Pipette_Tips");
            Rigidbody rg = tip.gameObject.GetComponent<Rigidbody>();
            if (rg) rg.isKinematic = false;
            break;
            case Pipette_Ejector_Stat.None:
            tip = pipette.transform.Find("Pipette_Tips");
            // On release the tip becomes a child of the waste basket and is made kinematic again,
            // so it stays where it landed.
            tip.parent = m_WasteBasketObj.transform;
            
            rg = tip.gameObject.GetComponent<Rigidbody>();
            if (rg) rg.isKinematic = true;

            MovePipetToPipetStand(pipette, m_PipetSpline, MovePipetToPipetStandCompleted);
            break;
        }
    }

    /// <summary>
    /// Reuses one shared spline: the StartAnchor goes to the pipette and the EndAnchor to the
    /// target's "PipetReadyPosition" child, then the pipette is tweened along the whole curve (0 to
    /// 1) in 1.5 seconds with ease-in-out and no loop, and the callback runs at the end.
    /// </summary>
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, System.Action<GameObject> callback) {
        // objPipet 의 포지션을 Spline start 에 넣어주어야 한다.
        var splineAnchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var it in splineAnchors) {
            if (it.name == "StartAnchor") {
                it.gameObject.transform.position = pipetObj.transform.position;
            }

            if (it.name == "EndAnchor") {
                GameObject obj = target.transform.Find("PipetReadyPosition").gameObject;
                if (obj)
                    it.gameObject.transform.position = obj.transform.position;   // 넣어둘 위치를 Anchor 위치로 잡는다.
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0.0f, 1.0f, false, MAX_ROTATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Same spline reuse, ending at the position recorded in PrepareSubstage, while a rotation
    /// coroutine turns the pipette back to (65, 0, 0) over the same 1.5 seconds.
    /// </summary>
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, System.Action<GameObject> callback) {
        // objPipet 의 포지션을 Spline start 에 넣어주어야 한다.
        var splineAnchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var it in splineAnchors) {
            if (it.name == "StartAnchor") {
                it.gameObject.transform.position = pipetObj.transform.position;
            }
            if (it.name == "EndAnchor") {
                it.gameObject.transform.position = m_Pipet20OriginPos;
            }
        }

        Tween.Spline(spline,
                        pipetObj.transform,
                        0.0f,
                        1.0f,
                        false,
                        MAX_ROTATION_TIME,
                        0.0f,
                        Tween.EaseInOut,
                        Tween.LoopType.None,
                        null,
                        callback);

        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, null));
    }

    /// <summary>
    /// Once the pipette is back on the stand the ejector control is removed, so the button stops
    /// responding until the waste basket step adds it again.
    /// </summary>
    private void MovePipetToPipetStandCompleted(GameObject target) {
        DestroyPipetTipEjectorButtonControl(m_PipetEjectButtonObj);
        CompleteAction();
    }

    private void MovePipetToWasteBasketComplete(GameObject obj) {
        CompleteAction();
    }

    public Pipette_Stat GetPipetteStatus() {
        return m_PipetteStat;
    }


    /// <summary>
    /// Linearly moves the object from startPos to endPos over the given time; Vector3.Lerp clamps
    /// the fraction, so the last frame lands exactly on endPos. For example, with 1 second at 60
    /// frames per second it runs for about 61 frames.
    /// </summary>
    private IEnumerator PlungerButtonMove(GameObject m_obj, bool isCallback, Vector3 startPos, Vector3 endPos, float elapse) {
        float ElapsedTime = 0.0f;
        // The move flag is cleared at the start of every plunger motion.
        SetMoveStatus(false);

        while (ElapsedTime <= elapse) {
            Vector3 riseRelCenter = startPos;
            Vector3 setRelCenter = endPos;
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            m_obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, fracComplete);
            yield return null;
        }

        // With isCallback set, the handler chosen through SetHandler runs and must have been set;
        // otherwise the step completes directly.
        if (isCallback) {
            m_CompletionHandler();
        } else {
            CompleteAction();
        }
    }

    /// <summary>
    /// Each frame blends from the current rotation toward the target with t = elapsed / 1.5, so it
    /// closes in faster than a linear turn. Quaternion.Lerp clamps t, so once elapsed passes 1.5
    /// seconds the rotation equals the target exactly.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback) {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME) {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        callback?.Invoke(obj);
    }

    /// <summary>
    /// Variant used by the ejector button: the same clamped linear slide, but it ends by invoking
    /// the supplied action instead of the shared handler.
    /// </summary>
    private IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityEngine.Events.UnityAction done) {
        float elapsedTime = 0.0f;

        while (elapsedTime <= durationTime) {
            elapsedTime += Time.deltaTime;
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
            yield return null;
        }

        done?.Invoke();
    }

    /// <summary>
    /// Closes the story message box on every call, then runs and clears the registered done action;
    /// a later call with no new action only closes the box.
    /// </summary>
    private void CompleteAction() {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        if (m_DoneAction != null) {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
}

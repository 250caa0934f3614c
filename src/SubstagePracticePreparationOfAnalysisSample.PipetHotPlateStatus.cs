/*
 * Drives the bench equipment of a lab exercise: the pipette plunger and tip-ejector buttons,
 * pipette moves along splines, the hot plate, fume hood switch toggles, scale readout jitter,
 * cap-state lookup and proctor scoring. Button handlers animate a button with the
 * PlungerButtonMove coroutine and record the new pipette status only once that animation ends. The
 * spline movers re-anchor a shared Spline to the moving object and a marker child of the target,
 * then hand the motion to Pixelplacement's Tween.Spline. Shared state includes m_OriginObject,
 * which gates most handlers until SetOriginObjectName sets it; HoodSwitchRotateState, set in
 * DoRotate and cleared in CompleteRotateAction; and HeatUPComplete, which limits CompleteAction to
 * one call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Pixelplacement;
using LiquidVolumeFX;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// 스포이드 흡입 이벤트
    /// </summary>
    /// <param name="obj"></param>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        // Nothing happens until an inventory object has been recorded through SetOriginObjectName.
        if (m_OriginObject == null) {
            return;
        }

        Vector3 startPos = obj.transform.localPosition;
        // Pushes the plunger 0.025 units along local z. SetSecondReleasePositionSetPipette moves
        // it back by the same amount, so the two calls return the button to its rest position.
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z + 0.025f));

        // The SecondStop status is recorded only after the 0.5 s button animation finishes. The
        // liquid animation below starts in this same frame and does not wait for it.
        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.SecondStop);
        }));

        // The liquid comes from m_LastSelectObject, the last selected vessel, not from the pipette
        // button passed in.
        LiquidVolume liquidvolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

        if (liquidvolume != null) {

            // A level below 0.4 is raised to exactly 0.4 so that the first equality test below
            // matches. A level above 0.4 that equals none of the target constants starts no
            // animation.
            if (liquidvolume.level < 0.4f) {
                liquidvolume.level = 0.4f;
            }

            if (liquidvolume.level == 0.4f) {

                // The first draw goes to TARGET03 when the 5000 pipette is set to 3000, and to
                // TARGET05 for any other setting. Later calls step one stage each: 05 to 10, 10 to
                // 15, and so on up to 30. No branch tests TARGET03 or TARGET30.
                if (GetPipetVolume(m_Pipet5000PlungerObj) == 3000f) {
                    StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET03_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
                } else {
                    StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET05_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
                }

            } else if (liquidvolume.level == FILL_FLASK100_TARGET05_LEVEL) {
                StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET10_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));

            } else if (liquidvolume.level == FILL_FLASK100_TARGET10_LEVEL) {

                StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET15_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));

            } else if (liquidvolume.level == FILL_FLASK100_TARGET15_LEVEL) {

                StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET20_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));

            } else if (liquidvolume.level == FILL_FLASK100_TARGET20_LEVEL) {

                StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET25_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));

            } else if (liquidvolume.level == FILL_FLASK100_TARGET25_LEVEL) {

                StartCoroutine(AnimateLiquidVolume(liquidvolume, liquidvolume.level, FILL_FLASK100_TARGET30_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
            }
        }
    }

    //         -[]------------------------------------------------------[]-
    //                             CONTROL SETTING VALUE IN STAGE
    //         -[]------------------------------------------------------[]-

    /// <summary>
    /// [완료] 피펫 플런저 버튼을 원위치로 되돌림
    /// </summary>
    /// <param name="obj"></param>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        if (m_OriginObject == null) {
            return;
        }

        Vector3 startPos = obj.transform.localPosition;
        // Reverses the 0.025 push made by SetSecondStopSelectedPipette and resets the pipette
        // status to None when the motion ends.
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z - 0.025f));

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.None);
        }));
    }


    /// <summary>
    /// [완료] 흡입팁 방출 버튼 누를 때 액션
    /// </summary>
    /// <param name="obj"></param>
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        if (m_OriginObject == null) {
            return;
        }

        // The eject action always acts on m_Pipet5000Obj, whichever button object was passed.
        GameObject pipetObj = m_Pipet5000Obj;
        if (pipetObj == null) {
            return;
        }
                

        // Without a mounted tip the warning box is shown and the button does not move.
        if (!IsMountPipetTip(pipetObj)) {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "팁이 장착되어 있지 않습니다.";
            return;
        }

        GameObject tipObj = pipetObj.transform.GetChild(0).gameObject;

        Vector3 startPos = obj.transform.localPosition;
        // The ejector travels 0.01 units on z, a shorter stroke than the plunger's 0.025. The
        // release handler reverses it.
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z + 0.01f));

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }


    /// <summary>
    /// [완료] 흡입팁 방출 버튼 뗄 때 액션
    /// </summary>
    /// <param name="obj"></param>
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        // Unlike the press handler, this one has no m_OriginObject or tip check, so every call
        // moves the button back 0.01 and sets the ejector status to None.
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z - 0.01f));

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }


    /// <summary>
    /// [완료] 피펫을 팁 박스에서 팁 뽑아내는 연출 컨트롤
    /// </summary>
    private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, Action<GameObject> callback)
    {
        // StartAnchor is placed on the pipette's current position and EndAnchor on the tip box's
        // "PositionUnMountPipette" child. Anchors with other names keep their positions.
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors) {

            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor") {
                GameObject targetObject = tipBoxObj.transform.Find("PositionUnMountPipette").gameObject;
                if (targetObject) {
                    anchor.gameObject.transform.position = targetObject.transform.position;
                }
            }
        }

        // Moves the transform over the whole spline (0 to 1) in 1.5 s with ease-in-out and no
        // loop. callback runs when the tween completes.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// [완료] 흡입팁을 피펫에 장착하는 연출 컨트롤
    /// </summary>
    /// <param name="pipetObj"></param>
    /// <param name="tipObj"></param>
    /// <param name="spline"></param>
    /// <param name="callback"></param>
    /// <param name="state"></param>
    private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, Action<GameObject> callback, bool state)
    {
        // The anchors are re-placed on every call, so the same Spline can be reused for any start
        // and end.
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors) {

            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor") {
                GameObject targetObject;
                // state true aims at the tip's "PositionMountPipette" marker; false aims at
                // "PositionUnMountPipette".
                if (state) {
                    targetObject = tipObj.transform.Find("PositionMountPipette").gameObject;
                } else {
                    targetObject = tipObj.transform.Find("PositionUnMountPipette").gameObject;
                }

                if (targetObject)
                    anchor.gameObject.transform.position = targetObject.transform.position;
            }
        }

        // This tween lasts 0.5 s, shorter than the 1.5 s of the other spline moves.
        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }


    /// <summary>
    /// [완료] 피펫를 타겟 오브젝트로 이동 시키는 연출 컨트롤
    /// </summary>
    /// <param name="pipetObj"></param>
    /// <param name="target"></param>
    /// <param name="spline"></param>
    /// <param name="callback"></param>
    private void MovePipetToTargetObject(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors) {

            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor") {
                // The target must have a child named "Position_Pipet"; the pipette ends at that
                // marker, not at the target's own origin.
                GameObject targetObject = target.transform.Find("Position_Pipet").gameObject;
                if (targetObject) {
                    anchor.gameObject.transform.position = targetObject.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }


    /// <summary>
    /// [완료] 피펫을 폐기물 용기로 이동 시키는 연출 컨트롤
    /// </summary>
    /// <param name="pipetObj"></param>
    /// <param name="target"></param>
    /// <param name="spline"></param>
    /// <param name="callback"></param>
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors) {

            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor") {
                // Uses the same "PositionUnMountPipette" marker name as the tip box, so the waste
                // container needs a child with that name.
                GameObject targetObject = target.transform.Find("PositionUnMountPipette").gameObject;
                if (targetObject) {
                    anchor.gameObject.transform.position = targetObject.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }


    /// <summary>
    /// [완료] 피펫 거치대로 이동 시키는 연출 컨트롤
    /// </summary>
    /// <param name="pipetObj"></param>
    /// <param name="spline"></param>
    /// <param name="callback"></param>
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors) {

            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor") {

                // Only "Pipette5000" has a stand position, m_Pipet5000OriginPos. For any other
                // name EndAnchor stays wherever it was last placed.
                switch (pipetObj.name) {
                    case "Pipette5000":
                        anchor.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;
                };                
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);

        // 거치대로 이동 후 오브젝트 위에 얹히는 움직임.
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, false, null));
    }


    private void MovePipetToPipetStandCompleted(GameObject target)
    {
    }

    /// <summary>
    /// Each frame sets localPosition to Lerp(start, end, elapsed / duration). Vector3.Lerp clamps t
    /// to 1, so an overshoot lands exactly on endPos. For example, with 0.5 s and 0.2 s frames, t
    /// goes 0.4, 0.8, then 1.2 clamped to 1; the loop then exits at 0.6 and done runs once.
    /// </summary>
    private IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0f;
        while (elapsedTime <= durationTime) {
            elapsedTime += Time.deltaTime;

            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
            yield return null;
        }

        if (done != null) {
            done();
        }
    }

    /// <summary>
    /// HoodSwitchRotateState is set here, and in this file only CompleteRotateAction clears it.
    /// </summary>
    private IEnumerator DoRotate(GameObject obj, Vector3 target, float elapse, Action<GameObject> callback)
    {
        HoodSwitchRotateState = true;

        float ElapsedTime = 0;

        while (ElapsedTime <= elapse) {

            ElapsedTime += Time.deltaTime;
            // Each step lerps from the object's current rotation rather than from a fixed start,
            // so the turn eases toward the target. t reaches at least 1 on the last pass, so the
            // final rotation is exactly target.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), ElapsedTime / elapse);
            yield return null;
        }

        if (callback != null)
            callback(obj);
    }

    private void CompleteRotateAction(GameObject target)
    {
        // The name decides which lamp or blower flag flips. Any other name flips nothing, but the
        // rotate flag is still cleared below.
        switch (target.name)
        {
            case "FumeHood1_LampSwitch":
                Hood1LampState = !Hood1LampState;
                break;
            case "FumeHood2_LampSwitch":
                Hood2LampState = !Hood2LampState;
                break;
            case "FumeHood3_LampSwitch":
                Hood3LampState = !Hood3LampState;
                break;
            case "FumeHood1_BlowerSwitch":
                Hood1BlowerState = !Hood1BlowerState;
                break;
            case "FumeHood2_BlowerSwitch":
                Hood2BlowerState = !Hood2BlowerState;
                break;
            case "FumeHood3_BlowerSwitch":
                Hood3BlowerState = !Hood3BlowerState;
                break;
        }

        HoodSwitchRotateState = false;
    }

    /// <summary>
    /// [완료] 핫플레이트 온도를 설정 온도까지 올림
    /// </summary>
    public void HeatupHotPlateTemperature()
    {
        // How fast the temperature rises and when heating stops are both decided inside HeatUp.
        StartCoroutine(HeatUp(5));
    }

    // 가열판 온도 변경(구현완료)
    private IEnumerator HeatUp(float elapse)
    {
        bool processed = false;
        // Both texts must hold numbers. float.Parse throws on an empty string, which is what
        // OnOffHotPlate(false) leaves in them.
        float currentTemperature = float.Parse(m_CurrentTemperatureText.text);
        float settingTemperature = float.Parse(m_SettingTemperatureText.text);

        while (currentTemperature < settingTemperature)
        {
            // The setting is read again each frame, so a dial change during heating moves the stop
            // point.
            settingTemperature = float.Parse(m_SettingTemperatureText.text);

            // Rises 25 degrees per second of frame time. Heating from 0 to 100 takes about 4 s,
            // and the display is rounded with "N0".
            currentTemperature += Time.deltaTime * 25;
            m_CurrentTemperatureText.text = currentTemperature.ToString("N0");

            // Once the boiling constant is reached with the power on, smoke is turned on for both
            // beakers, whichever one is on the plate.
            if (currentTemperature >= DISTILLEDWATER_BOILING_POINT && HotplatePowerState) {
                m_Beaker500mlLiquidVolume.smokeEnabled = true;
                m_Beaker250mlLiquidVolume.smokeEnabled = true;
            }

            // This flag is set only if the loop ran at least once. If the plate is already at or
            // above the setting, CompleteAction is not reached.
            processed = true;
            yield return null;
        }

        // Releases the camera zoom lock only while the temperature dial is active.
        if (m_TemperatureDial.activeSelf && GCameraDirector.G.m_LockZoom) {
            GCameraDirector.G.UnLock();
        }
        
        // HeatUPComplete stays true after the first successful heat-up, so later heat-ups do not
        // call CompleteAction again.
        if (processed && !HeatUPComplete) {
            HeatUPComplete = true;
            CompleteAction();
        }
    }

    public void SetTemperatureText(string m_Value)
    {
        m_SettingTemperatureText.GetComponent<Text>().text = m_Value;
    }

    /// <summary>
    /// 핫 플레이트 전원 버튼 클릭(On,Off)
    /// </summary>
    /// <param name="state"></param>
    public void OnOffHotPlate(bool state)
    {
        if (state) {

            // Power-on is refused unless at least one of the two beakers is on the plate.
            if (!Beaker250InHotPlate && !Beaker500InHotPlate)
            {
                m_WarningMessageBoxObj.SetActive(true);
                m_MessageText.text = "비커를 핫플레이트에 올린 후 핫플레이트 전원을 켭니다.";
                return;
            }

            // Switching on only resets the readouts: current to "0" and setting to the default.
            // Heating itself starts through HeatupHotPlateTemperature.
            m_CurrentTemperatureText.text = "0";
            m_SettingTemperatureText.text = HOTPLATE_DEFAULT_SET_VELUE;            

        } else {
            // Switching off blanks both readouts.
            m_CurrentTemperatureText.GetComponent<Text>().text = string.Empty;
            m_SettingTemperatureText.GetComponent<Text>().text = string.Empty;
        }
    }


    /// <summary>
    /// [완료]
    /// </summary>
    private void CompleteAction()
    {
        // Each powder particle object is hidden only if it is assigned.
        if (m_PowderParticleMetaVanadate != null) {
            m_PowderParticleMetaVanadate.SetActive(false);
        }

        if (m_PowderParticleMolybdate != null) {
            m_PowderParticleMolybdate.SetActive(false);
        }
    }

    /// <summary>
    /// 인벤토리에서 선택한 오브젝트 정보 갱신(피펫의 처리를 위해 초기에 입력 처리하기 위해 필요)
    /// </summary>
    /// <param name="obj"></param>
    private void SetOriginObjectName(GameObject obj)
    {
        m_OriginObject = obj;
    }

    /// <summary>
    /// 인벤토리에서 선택된 오브젝트의 이름을 가져옴
    /// </summary>
    /// <returns></returns>
    private string GetOriginObjectName()
    {
        if (m_OriginObject == null) {
            return null;
        }

        return this.m_OriginObject.name;
    }

    /// <summary>
    /// [완료] 전달받은 게임오브젝트 툴 타입 확인
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private ToolType GetToolType(GameObject obj)
    {
        // A null object returns NONE without changing m_ToolType. Every other path overwrites it.
        if (obj == null) {
            return ToolType.NONE;
        }

        // The first matching substring wins, and matching is case-sensitive. "F.T3.100_2_5ppm"
        // becomes FLASK; "Pipette5000" has no "P." and becomes PIPETTE; "NitricAcid.H1" contains
        // only a lowercase "d." and reaches SAMPLE.
        if (obj.name.Contains("D.")) {
            m_ToolType = ToolType.DISH;
        } else if (obj.name.Contains("P.")) {
            m_ToolType = ToolType.SPOID;
        } else if (obj.name.Contains("Spoon")) {
            m_ToolType = ToolType.SPOON;
        } else if (obj.name.Contains("F.")) {
            m_ToolType = ToolType.FLASK;
        } else if (obj.name.Contains("B.")) {
            m_ToolType = ToolType.BEAKER;
        } else if (obj.name.Contains("C.")) {
            m_ToolType = ToolType.CYLINDER;
        } else if (obj.name.Contains("DistilledWater")) {
            m_ToolType = ToolType.DISTILLEDWATER;
        } else if (obj.name.Contains("Pipette")) {
            m_ToolType = ToolType.PIPETTE;
        } else if (obj.name.Contains("NitricAcid") || obj.name.Contains("HydrochoricAcid")) {
            m_ToolType = ToolType.SAMPLE;
        }
        else {
            m_ToolType = ToolType.NONE;
        }

        return m_ToolType;
    }


    /// <summary>
    /// [완료] GameObject 위치정보
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private string GetObjectPosition(GameObject obj)
    {
        string str = string.Empty;

        // Decided by the parent's name, with Hood1 tested before Hood2 and anything else counted
        // as "Table". An object with no parent throws here.
        if (obj.transform.parent.name.Contains("Hood1"))
        {
            str = "Hood1";
        }
        else if (obj.transform.parent.name.Contains("Hood2"))
        {
            str = "Hood2";
        }
        else if (obj.transform.parent.name.Contains("UVVIS"))
        {
            str = "UVVIS";
        }
        else
        {
            str = "Table";
        }

        return str;
    }

    private bool GetCapState(GameObject obj)
    {
        // Exact, case-sensitive name match. Any name not listed returns false, which reads as a
        // closed cap.
        bool state = false;

        switch (obj.name)
        {
            case "F.T1.1000_1":
                state = FlaskSample1000mgCapOpenState;
                break;
            case "F.T1.1000_2":
                state = m_Flask1000mg2CapOpenState;
                break;
            case "F.T1.1000_3":
                state = m_Flask1000mg3CapOpenState;
                break;
            case "F.T1.1000_4":
                state = m_Flask1000mg4CapOpenState;
                break;
            case "F.T1.1000_5":
                state = m_FlaskSTD1000mgCapOpenState;
                break;
            case "F.T3.100_1_blank":
                state = Flask100STDBlankCapOpenState;
                break;
            case "F.T3.100_2_5ppm":
                state = Flask100STD5ppmCapOpenState;
                break;
            case "F.T3.100_3_10ppm":
                state = Flask100STD10ppmCapOpenState;
                break;
            case "F.T3.100_4_15ppm":
                state = Flask100STD15ppmCapOpenState;
                break;
            case "F.T1.100_5":
                state = FlaskSTD100mgCapOpenState;
                break;
            case "F.H1.500_1":
                state = Flask500ColorReagentCapOpenState;
                break;
            case "F.H2.100_1":
                state = Flask100SampleCapOpenState;
                break;
            case "Potassium":
                state = m_PotassiumCapOpenState;
                break;
            case "Molybdate":
                state = m_MolybdateCapOpenState;
                break;
            case "MetaVanadate":
                state = m_MetaVanadateCapOpenState;
                break;
            case "NitricAcid":
                state = m_NitricAcidCapOpenState;
                break;
            case "NitricAcid.H1":
                state = NitricAcid_H1CapOpenState;
                break;
            case "NitricAcid.H2":
                state = NitricAcid_H2CapOpenState;
                break;
            case "HydrochoricAcid":
                state = m_HydrochoricAcidCapOpenState;
                break;
            case "HydrochoricAcid.H2":
                state = HydrochoricAcid_H2CapOpenState;
                break;
            case "MonoAmmonium Phosphate":
                state = MonoAmmoniumCapOpenState;
                break;
        }

        return state;
    }

    // 오류 메시지 띄우기
    private void ShowWarningMessageBox(string msg)
    {
        // Same message-box steps that other handlers write inline.
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    /// <summary>
    /// 전달받은 무게 값을 기준으로 저울 표시값을 무작위로 변동시킴
    /// </summary>
    private void RandomWeightControl(string text)
    {
        // The displayed weight text must parse as a float. The jitter runs for a nominal 1.5 s
        // with no callback.
        float originValue = float.Parse(text);
        StartCoroutine(RandomMicroScaleWeight(originValue, 1.5f, null));
    }

    // 저울 숫자값이 무작위로 변환됨.
    private IEnumerator RandomMicroScaleWeight(float originValue, float duration, Action callback)
    {
        float elapsedTime = 0f;
        // Random values are drawn between the true weight and 0.0005 above it.
        // UnityEngine.Random.Range with floats includes both ends.
        float rangeValue = originValue + 0.0005f;
        float calcValue = 0f;
        
        while(elapsedTime < duration) {
            // elapsedTime grows by twice one frame's delta per pass, while each pass waits at
            // least 0.1 s. At 60 fps a pass adds about 0.033, so about 45 passes run, taking
            // roughly 4.5 s or more of real time.
            elapsedTime += (Time.deltaTime * 2f);
            yield return new WaitForSeconds(.1f);
            calcValue = UnityEngine.Random.Range(originValue, rangeValue);
            m_Scale_Text.text = calcValue.ToString("N4");
            yield return null;
        }

        // After the jitter the exact weight is shown again, with four decimals.
        m_Scale_Text.text = originValue.ToString("N4");
        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// 학습 상태
    /// </summary>
    private void UpdateStatus()
    {
        //01.
        GEvaluationUVVIS evaluation = GEvaluationUVVIS.G;
        // Each of the three items sends one status to the proctor: false with 10, 5 or 5 points
        // when its evaluation flags are all set, and true with 0 otherwise.
        if (evaluation.MONOAMMONIUMPHOSPHATE_WEIGHT && evaluation.NITRICACID_VOLUME && evaluation.HYDROCHORICACID_VOLUME) {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.CAPACITY", false, 10, 0);
        }
        else {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.CAPACITY", true, 0, 0);
        }

        //02.
        if (evaluation.FUMEHOOD2_BLOWER && evaluation.FUMEHOOD2_LAMP) {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.SWITCH", false, 5, 0);
        }
        else {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.SWITCH", true, 0, 0);
        }

        //03.
        if (evaluation.SAMPLE_MELTING) {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.MELTING", false, 5, 0);
        }
        else {
            m_ProctorProctorBaseObj.GetComponent<ProctorAnalysisSamples>().UpdateStatus("ANALYSISSAMPLES.MELTING", true, 0, 0);
        }
    }

    private void PowderSetKinematic(GameObject obj, bool kinematic)
    {
        // GetComponentsInChildren<Transform> includes obj itself, so its own Rigidbody is switched
        // as well as those of its descendants.
        var childs = obj.GetComponentsInChildren<Transform>();

        Rigidbody rigid;
        foreach (Transform child in childs) {
            rigid = child.gameObject.GetComponent<Rigidbody>();
            if (rigid) {
                rigid.isKinematic = kinematic;
            }
        }        
    }

    private void ShowHideWiperControl(GameObject obj, bool show)
    {
        GameObject moveObj = null;

        // Only the "Spoon" name is handled: the wiper moves to the spoon's "Wiper_Position" child
        // and is shown or hidden. Other names do nothing.
        switch (obj.name)
        {
            case "Spoon":
                moveObj = obj.transform.Find("Wiper_Position").gameObject;
                m_Spoon_WiperObj.transform.position = moveObj.transform.position;                
                m_Spoon_WiperObj.SetActive(show);
                break;
        }
    }
}

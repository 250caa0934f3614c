/*
 * Tool actions for the analysis-sample preparation practice: they animate lab tools such as tongs,
 * the distilled-water opener, flasks, beakers and cylinders, and keep liquid levels and recorded
 * solution contents in step with the current stage. Moves run on a Pixelplacement spline whose
 * StartAnchor and EndAnchor are repositioned on each call; the tool is then reparented and given a
 * pose that depends on its tool type and its destination. Liquid transfers are driven by rotation
 * coroutines whose callback, CompleteRotation, picks the next stage and starts the level
 * animations. Their end callback, CompleteAnimateLiquidVolume, writes a SolutionInfo into
 * GLaboratoryToolInfo keyed by m_OriginObject, switches off emitters and powder particles, and
 * sends the origin tool back. Branches are chosen from the shared m_State and from exact or
 * partial GameObject names, so renaming scene objects or changing the order of stage changes
 * alters behavior.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FSG.MeshAnimator;
using LiquidVolumeFX;
using Pixelplacement;
using EPOOutline;
using static SubstagePracticePreparationOfAnalysisSample;


///
/// SubstagePracticePreparationOfAnalysisSample.cs 파일은 UVVIS 사전 실험(경험치 실습)단계 - 분석시료 만들기
/// 실습안내표에 따라 각 영상실습단계별 이벤트 처리 및 제어 객체 관리를 목적으로 제작되었음
///
public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    ///
    /// Tongs를 회전시킨다.
    ///
    void RotateTongs(GameObject obj, bool rotating)
    {
        // With rotating true, the two handles turn in opposite directions about local Z, by an
        // amount picked from the held object's name. With rotating false, both are reset to zero
        // whatever obj is.
        if (rotating)
        {
            switch (obj.name)
            {
                // Example: for B.T1.250_1 the handles open to -5 and +5 degrees, while for
                // B.T1.500_1 they open only to -2.3 and +2.3.
                case "B.T1.250_1":
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -5f));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 5f));
                    break;
                case "B.T1.500_1":
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -2.3f));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 2.3f));
                    break;
                // Any other name leaves the handles at whatever rotation they already have.
                default:
                    break;
            }
        }
        else
        {
            m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        return;
    }

    ///
    /// DistilledWaterOpener의 힌지를 회전시킨다.
    ///
    void OpenDistilledWaterOpener(GameObject obj, bool opening)
    {
        // Opening sets LiquidState, turns the opener to 270 degrees about Y and shows its emitter.
        // The opening flag is handed through RotateObj to CompleteRotation as its rotating
        // argument.
        if (opening == true)
        {
            LiquidState = true;
            StartCoroutine(RotateObj(obj, null, new Vector3(0f, 270f, 0f), true, opening, CompleteRotation));
            m_DistilledWaterOpenerEmitterObj.SetActive(true);

            // Turbulence is set only when a distilled-water volume has been assigned; a null field
            // skips this step.
            if (m_DistilledWaterInObjLiquidVolume != null)
                m_DistilledWaterInObjLiquidVolume.turbulence2 = 0.1f;
        }
        else
        {
            // Closing hides the emitter before the opener swings back to 0, so no stream is
            // visible during the return. CompleteRotation then applies turbulence in its
            // OPEN_DISTILLEDWATEROPENER case.
            LiquidState = false;
            m_DistilledWaterOpenerEmitterObj.SetActive(false);
            StartCoroutine(RotateObj(obj, null, new Vector3(0f, 0f, 0f), true, opening, CompleteRotation));
        }

        return;
    }

    ///
    /// 오브젝트의 LiquidVolume 스크립트의 level 속성을 제어한다.
    ///
    /// <param name="obj">컨트롤 할 오브젝트</param>
    ///
    void LiquidVolumeControl(GameObject obj, float calcTime, Action<GameObject> callback)
    {
        #region :: 액체 용기 컨트롤
        // Meant to be called repeatedly. Each call raises the level of the first LiquidVolume
        // under obj by one step until the cap for that tool is reached.
        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        // This test runs before the switch below sets the cap, so it compares against the value
        // left in FILL_LIQUID_FULL_LEVEL by the previous call. LiquidState is cleared and callback
        // fires only on this early return. A missing LiquidVolume ends the fill at once.
        if (liquidVolume == null || liquidVolume.level == FILL_LIQUID_FULL_LEVEL)
        {
            LiquidState = false;
            callback?.Invoke(obj);
            return;
        }

        // The cap is picked by exact object name: the listed 500 flasks get 0.8, the 250 and 500
        // beakers get 0.4, P.T1.1 gets the maximum level, and any unlisted name gets 0.41.
        switch (obj.name)
        {
            case "F.T1.500_1":
            case "F.T1.500_2":
            case "F.H1.500_1":
                FILL_LIQUID_FULL_LEVEL = 0.8f;
                break;
            case "F.T1.250_1":
            case "F.T1.250_2":
                FILL_LIQUID_FULL_LEVEL = FILL_FLASK250_FULL_LEVEL;
                break;
            case "F.T1.100_1":
            case "F.T1.100_2":
            case "F.T1.100_3":
            case "F.T1.100_4":
            case "F.T1.100_5":
            case "F.T3.100_1_blank":
            case "F.T3.100_2_5ppm":
            case "F.T3.100_3_10ppm":
            case "F.T3.100_4_15ppm":
            case "F.H2.100_1":
                FILL_LIQUID_FULL_LEVEL = FILL_FLASK100_FULL_LEVEL;
                break;
            case "B.T1.250_1":
            case "B.T1.250_2":
                FILL_LIQUID_FULL_LEVEL = 0.4f;
                break;
            case "B.T1.500_1":
            case "B.T1.500_2":
                FILL_LIQUID_FULL_LEVEL = 0.4f;
                break;
            case "B.T1.1000_1":
            case "B.T1.1000_2":
            case "B.T1.1000_3":
            case "B.T1.1000_4":
                FILL_LIQUID_FULL_LEVEL = FILL_BEAKER1000_TARGET900_LEVEL;
                break;
            case "C.T1.100_1":
            case "C.T1.100_2":
                FILL_LIQUID_FULL_LEVEL = FILL_CYLINDER_FULL_LEVEL;
                break;
            case "P.T1.1":
                FILL_LIQUID_FULL_LEVEL = FILL_LIQUID_MAX_LEVEL;
                break;
            default:
                FILL_LIQUID_FULL_LEVEL = 0.41f;
                break;
        }

        // The step is a quarter of the cap scaled by calcTime, so filling from empty takes
        // calcTime values summing to 4. Example: a cap of 0.8 with calcTime 0.5 gives 0.1 per
        // call, which is eight calls from 0.
        float calcuLevel = FILL_LIQUID_FULL_LEVEL / 4f;
        float addLevel = calcTime * calcuLevel;

        // The level can overshoot. Example: 0.75 + 0.1 becomes 0.85; the next call clamps it to
        // exactly 0.8, and the call after that meets the equality test above and runs the
        // callback.
        if (liquidVolume.level < FILL_LIQUID_FULL_LEVEL)
        {
            liquidVolume.level += addLevel;
            liquidVolume.turbulence2 = 0.1f;
        }
        else if (liquidVolume.level >= FILL_LIQUID_FULL_LEVEL)
        {
            // Clamping to the exact cap value is what lets the exact float equality at the top
            // succeed on a later call.
            liquidVolume.level = FILL_LIQUID_FULL_LEVEL;
        }
        #endregion
    }

    ///
    /// 객체를 카메라 하위에 속하도록한다.
    ///
    void MoveObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        #region :: 도구 객체 이동
        /// 도구 객체 이동
        /// 1. 객체를 이동 시키기 전에 StartAnchor, EndAnchor 위치정보를 변경시켜 준다.

        SplineAnchor[] list = spline.GetComponentsInChildren<SplineAnchor>();

        // The shared spline is re-anchored on every call, with StartAnchor at the tool's current
        // world position and EndAnchor at the first child of the target camera. This lets one
        // spline serve any tool.
        foreach (SplineAnchor item in list)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor")
            {
                item.gameObject.transform.position = GCameraDirector.G.m_TargetCamera.GetChild(0).position;
            }
        }

        // The tool is reparented under the camera child so it stays with the camera once it
        // arrives. The anchor positions were already set in world space above.
        obj.transform.parent = GCameraDirector.G.m_TargetCamera.GetChild(0);

        // Pixelplacement tween from 0 to 1 along the spline over 1 second, with no delay, ease
        // in-out, no loop and no start callback. callback runs on completion, and the tween obeys
        // timescale.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The scale coroutine starts in the same frame as the tween. Its last argument is true
        // here, while MoveObjectToSelectPosition passes false.
        StartCoroutine(AnimationScale(obj, 1f, true));
        #endregion

        return;
    }

    ///
    /// 도구 객체를 이동시킨 후 타겟 객체의 하위 객체로 속하도록 한다.
    ///
    void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        #region :: 도구 객체 이동
        /// 도구 객체 이동
        /// 1. 객체를 이동 시키기 전에 StartAnchor, EndAnchor 위치정보를 변경시켜 준다.

        SplineAnchor[] list = spline.GetComponentsInChildren<SplineAnchor>();

        // Same re-anchoring as MoveObjectToMainCamera, but the EndAnchor position depends on the
        // target's name.
        foreach (SplineAnchor item in list)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor")
            {
                // A target matching B.H2.500_1 must have a child named Position_Pipet, and one
                // matching WasteBasket a child named PositionUnMountPipette. Transform.Find
                // returns null otherwise, and reading gameObject from null throws.
                if (target.name.Contains("B.H2.500_1"))
                {
                    item.gameObject.transform.position = target.transform.Find("Position_Pipet").gameObject.transform.position;
                }
                else if (target.name.Contains("WasteBasket"))
                {
                    item.gameObject.transform.position = target.transform.Find("PositionUnMountPipette").gameObject.transform.position;
                }
                else
                {
                    item.gameObject.transform.position = target.transform.position;
                }
            }
        }

        // The parent checks look for " Hood1" and " Hood2" with a leading space and "UVVIS"
        // without one. The rotation checks below use "Hood1" without a space and "UVVIS " with a
        // trailing space, so a name matching one form but not the other is parented and posed by
        // different branches.
        if (target.name.Contains(" Hood1"))
        {
            obj.transform.parent = m_Hood1Obj.transform;
        }
        else if (target.name.Contains(" Hood2"))
        {
            obj.transform.parent = m_Hood2Obj.transform;
        }
        else if (target.name.Contains("UVVIS"))
        {
            obj.transform.parent = m_UVVISGroup.transform;
        }
        else
        {
            // A target matching none of these names puts the tool under the table object.
            obj.transform.parent = m_TableObj.transform;
        }

        // Same tween settings as the camera move: 1 second, ease in-out, with callback fired when
        // the tool reaches EndAnchor.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, 1f, false));

        /// 스플라인 이동이 끝난후 타겟 위치에 객체가 가지는 회전값을 설정한다.
        if (target.name.Contains("B.H2.500_1"))
        {
            // Pipette-position and waste-basket targets use the RotateObj overload with an extra
            // false argument. They get a fixed pose whatever the tool type.
            StartCoroutine(RotateObj(obj, new Vector3(90f, 90f, 0f), false, null));
        }
        else if (target.name.Contains("WasteBasket"))
        {
            StartCoroutine(RotateObj(obj, new Vector3(90f, 0f, 0f), false, null));
        }
        else if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
        {
            ///
            /// BEAKER인 경우는 회전각도를 -90f, 0f, 0f 으로 가해진다
            /// CYLINDER인 경우는 회전각도를 -90f, 0f, 0f 으로 가해진다
            /// FLASK인 경우는 회전각도를 -90f, 0f, 0f 으로 가해진다
            ///
            switch (GetToolType(obj))
            {
                // At a hood, beakers, cylinders and flasks share the same -90 X pose; only samples
                // add 90 degrees about Z.
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f), null));
                    break;

                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f), null));
                    break;

                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f), null));
                    break;

                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 90f), null));
                    break;

                // Tool types other than these four are moved without any rotation; this holds in
                // each of the three switches.
                default:
                    break;
            }
        }
        else if (target.name.Contains("UVVIS "))
        {
            ///
            /// BEAKER인 경우는 회전각도를 -90f, 0f, 180f으로 가해진다
            /// CYLINDER인 경우는 회전각도를 -90f, 0f, 180f으로 가해진다
            /// FLASK인 경우는 회전각도를 -90f, 0f, -90으로 가해진다
            ///
            switch (GetToolType(obj))
            {
                // On the UVVIS group, beakers and cylinders turn 180 degrees about Z, while flasks
                // and samples turn -90.
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 180f), null));
                    break;

                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 180f), null));
                    break;

                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90, 0f, -90f), null));
                    break;

                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90, 0f, -90f), null));
                    break;

                default:
                    break;
            }
        }
        else
        {
            ///
            /// BEAKER인 경우는 회전각도를 -90f, 0f, -90f으로 가해진다
            /// CYLINDER인 경우는 회전각도를 -90f, 0f, 0f으로 가해진다
            /// FLASK인 경우는 회전각도를 -90f, 0f, -90f으로 가해진다
            ///
            switch (GetToolType(obj))
            {
                // Every other target, such as the table: beakers and flasks get -90 about Z, and
                // cylinders and samples get no Z turn.
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f), null));
                    break;

                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f), null));
                    break;

                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90), null));
                    break;

                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90, 0f, 0f), null));
                    break;

                default:
                    break;
            }
        }
        #endregion

        return;
    }

    ///
    /// Tongs Animator에서 Event에 의해 호출되는 함수
    ///
    void CompletedTongsAction(GameObject obj)
    {
        // The tongs handle is parented to the picked object first, so it travels with it along
        // m_FlaskSpline. MoveToCompleted runs when the move to m_CurrentTargetObj ends.
        m_TongsHandle.transform.parent = m_FirstSelectObject.transform;
        MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, m_CurrentTargetObj, MoveToCompleted);
    }

    ///
    /// GloveHand Animator에서 Event에 의해 호출되는 함수
    ///
    void CompletedGloveHandAction(GameObject obj)
    {
        // Hides the glove and resets both tong handles; RotateTongs ignores the object name when
        // rotating is false.
        m_GloveHand.SetActive(false);
        RotateTongs(m_FirstSelectObject, false);
    }

    void CompleteAnimateLiquidVolume(GameObject obj)
    {
        // The case is chosen by the stage held in m_State when the animation ends, not by which
        // tool finished.
        switch (m_State)
        {
            case PreparationOfAnalysisSample.OPEN_DISTILLEDWATEROPENER:
                // When an origin tool is set, its name and the filled object's current level are
                // stored as a SolutionInfo under m_OriginObject, and then the whole list is
                // logged.
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                }

                m_DistilledWaterOpenerEmitterObj.SetActive(false);

                ///
                /// 가루병에서 나오는 파티클을 각하위 객체에서 찾는다.
                /// UVVIS 사전실험(경험치 체험): "과산화수소수 기준물, 시료 만들기" 영상 - 분석 시료 만들기의 이벤트에 의해 실행되는 함수
                ///
                if(m_PowderParticle != null && m_PowderParticle.activeSelf)
                {
                    // Only the first particle in this order that exists and is active is examined.
                    // It is switched off only if its direct parent is obj; if it is not, the later
                    // particles are not checked at all.
                    if (m_PowderParticle.transform.parent.gameObject == obj) 
                        m_PowderParticle.SetActive(false);
                }
                else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                {
                    if (m_PowderParticleMetaVanadate.transform.parent.gameObject == obj)
                        m_PowderParticleMetaVanadate.SetActive(false);
                }
                else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                {
                    if (m_PowderParticleMolybdate.transform.parent.gameObject == obj) 
                        m_PowderParticleMolybdate.SetActive(false);
                }
                else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                {
                    if (m_PowderParticleMonoAmmonium.transform.parent.gameObject == obj) 
                        m_PowderParticleMonoAmmonium.SetActive(false);
                }
                break;
            case PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_FLASK:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                }

                /// DistilledWaterEmitter를 비활성시켜 준다.
                m_DistilledWaterEmitterObj.SetActive(false);

                ///
                /// 가루병에서 나오는 파티클을 각하위 객체에서 찾는다.
                /// UVVIS 사전실험(경험치 체험): "과산화수소수 기준물, 시료 만들기" 영상 - 분석 시료 만들기의 이벤트에 의해 실행되는 함수
                ///
                if(m_PowderParticle != null && m_PowderParticle.activeSelf)
                {
                    // Same particle rule as the opener case: the first active particle, if
                    // parented to obj.
                    if (m_PowderParticle.transform.parent.gameObject == obj) 
                        m_PowderParticle.SetActive(false);
                }
                else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                {
                    if (m_PowderParticleMetaVanadate.transform.parent.gameObject == obj) 
                        m_PowderParticleMetaVanadate.SetActive(false);
                }
                else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                {
                    if (m_PowderParticleMolybdate.transform.parent.gameObject == obj) 
                        m_PowderParticleMolybdate.SetActive(false);
                }
                else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                {
                    if (m_PowderParticleMonoAmmonium.transform.parent.gameObject == obj) 
                        m_PowderParticleMonoAmmonium.SetActive(false);
                }
                break;
            // Here only the water emitter is switched off; powder particles are left untouched.
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK500:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                }

                /// DistilledWaterEmitter를 비활성시켜 준다.
                m_DistilledWaterEmitterObj.SetActive(false);
                break;

            // The origin tool must have a child named Emitter, and its stream is hidden only when
            // an origin name exists.
            case PreparationOfAnalysisSample.FILL_BEAKER1000_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER:
            case PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_BEAKER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    // Unlike the flask cases above, the water emitter is switched off only inside
                    // the origin-name check.
                    m_DistilledWaterEmitterObj.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    SolutionInfo newSolutionInfo = new SolutionInfo(GetOriginObjectName(), liquidVolume.level);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_NITRICACID100_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    // The nitric acid cases record a fixed amount of 100, 25 or 10 rather than
                    // reading a level, so the stored amount depends only on the stage.
                    SolutionInfo newSolutionInfo = new SolutionInfo("질산", 100f);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_NITRICACID25_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    SolutionInfo newSolutionInfo = new SolutionInfo("질산", 25f);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_NITRICACID10_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    SolutionInfo newSolutionInfo = new SolutionInfo("질산", 10f);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    // Records a fixed 30 of hydrochloric acid, in the same way as the nitric
                    // cases.
                    SolutionInfo newSolutionInfo = new SolutionInfo("염산", 30f);
                    GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfo);
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            case PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK1000:
                if (GetOriginObjectName() != null)
                {
                    Debug.LogWarning("<color=magenta>[UVVIS 실험평가 - 분석시료] CompleteAnimateLiquidVolume()  게임오브젝트= " + obj.name + "</color>");

                    // The acid recorded depends on the cylinder's exact name. C.H2.100_2 adds 10
                    // of nitric acid and C.H2.100_3 adds 30 of hydrochloric acid, and each also
                    // sets its evaluation flag. Any other name records nothing but still logs the
                    // list and hides the emitter.
                    switch (obj.name)
                    {
                        case "C.H2.100_2":
                            SolutionInfo newSolutionInfoNitric = new SolutionInfo("질산", 10f);
                            GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfoNitric);
                            GEvaluationUVVIS.G.NITRICACID_VOLUME = true;
                            break;

                        case "C.H2.100_3":
                            SolutionInfo newSolutionInfoHydloc = new SolutionInfo("염산", 30f);
                            GLaboratoryToolInfo.G.AddLaboratoryToolInfo(m_OriginObject, newSolutionInfoHydloc);
                            GEvaluationUVVIS.G.HYDROCHORICACID_VOLUME = true;
                            break;
                    }

                    LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    GLaboratoryToolInfo.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;

            default:
                break;
        }

        /// _OriginObject가 DistilledWaterInObj가 아닌경우들에 대해서만 처리함
        if (m_OriginObject != null && !m_OriginObject.name.Contains("DistilledWater") && m_CurrentDistilledWaterInObj != m_OriginObject)
        {
            // After every stage, including unhandled ones, an origin tool that is not a
            // distilled-water source and not the current distilled-water container is sent back to
            // its start position.
            ObjectReturnToOriginPosition(m_OriginObject, MoveOriginPositionCompleted);
        }


        return;
    }

    ///
    /// LiquidFlow에서 파티클 시스템의 온/오프를 관리한다.
    /// 
    ///
    void CompleteRotation(GameObject obj, GameObject target, bool rotating)
    {
        // Runs when RotateObj finishes. rotating carries the flag that was passed into RotateObj,
        // as in OpenDistilledWaterOpener.
        switch (m_State)
        {
            case PreparationOfAnalysisSample.OPEN_DISTILLEDWATEROPENER:
                // Only the return rotation (rotating false) sets turbulence here, and the early
                // return skips the rest.
                if (rotating == false && m_DistilledWaterInObjLiquidVolume != null)
                    m_DistilledWaterInObjLiquidVolume.turbulence2 = 0.1f;
                return;

            // The MOVE_SPOID stages need no follow-up when a rotation ends.
            case PreparationOfAnalysisSample.MOVE_SPOID_TO_BEAKER:
                return;
                
            case PreparationOfAnalysisSample.MOVE_SPOID_TO_TABLE:
                return;

            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER:
                // Advances the stage to FILL_DISTILLEDWATER_TO_BEAKER, which
                // CompleteAnimateLiquidVolume handles the same way as this stage.
                SetStageStatus(PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_BEAKER);
                break;

            case PreparationOfAnalysisSample.MOVE_BEAKER1000_TO_MESSZYLINDER:
                // The stage is advanced before the level animations start. When they finish,
                // CompleteAnimateLiquidVolume runs its FILL_BEAKER1000_TO_MESSZYLINDER case, which
                // records the origin and hides its Emitter.
                SetStageStatus(PreparationOfAnalysisSample.FILL_BEAKER1000_TO_MESSZYLINDER);
                // obj supplies the liquid and target receives it, so both need a LiquidVolume
                // among their children.
                LiquidVolumeFX.LiquidVolume liquidVolumeIn = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                LiquidVolumeFX.LiquidVolume liquidVolumeOut = target.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                if (rotating)
                {
                    // While pouring, the beaker level goes from 0.4 down to
                    // FILL_BEAKER1000_TARGET900_LEVEL and the cylinder fills from 0 to
                    // FILL_CYLINDER_FULL_LEVEL. Both take the same length of 4 and call
                    // CompleteAnimateLiquidVolume when done.
                    liquidVolumeIn.turbulence2 = 0.1f;

                    /// B.T1.1000_1: 0.41이 Full이미지
                    StartCoroutine(AnimateLiquidVolume(liquidVolumeIn, 0.4f, FILL_BEAKER1000_TARGET900_LEVEL, 4f, false, CompleteAnimateLiquidVolume));
                    /// C.T1.100_1: 0.48이 Full이미지
                    StartCoroutine(AnimateLiquidVolume(liquidVolumeOut, 0f, FILL_CYLINDER_FULL_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                    /// Opener 자식요소의 Emitter를 활성화 시킨다.
                    if (obj.transform.Find("Emitter").gameObject != null)
                    {
                        // obj needs a child named Emitter carrying a LiquidFlow. Its stream gets
                        // the same start value of 0.4 and the same length of 4 as the animations,
                        // and is then shown.
                        GameObject em = obj.transform.Find("Emitter").gameObject;
                        em.SetActive(true);
                        LiquidFlow er = em.GetComponent<LiquidFlow>();
                        er.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
                        er.Show();
                    }
                }
                else
                {
                    // Returning upright stops the surface motion of both liquids.
                    liquidVolumeOut.turbulence2 = 0;
                    liquidVolumeIn.turbulence2 = 0;
                }
                break;
        }

        // Any stage not listed above does nothing when a rotation ends.
        return;
    }
}

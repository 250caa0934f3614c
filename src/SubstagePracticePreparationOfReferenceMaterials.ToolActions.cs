/*
 * Tool animations and their completion callbacks for the reference-material practice: opening
 * tongs, turning the distilled-water opener, filling liquid volumes step by step, and moving
 * objects along splines to the camera or to a chosen spot. Each motion is started here and ends in
 * a callback such as CompleteRotation, CompleteAnimateLiquidVolume or CompletedSpoonAction, which
 * reads the shared m_State field to decide what happens next. Those callbacks record solution
 * amounts in the GLaboratoryToolInfo singleton, set pass flags on GEvaluationUVVIS, and often call
 * SetStageStatus before starting the next motion. Shared fields such as m_FirstSelectObject,
 * m_OriginObject and FILL_LIQUID_FULL_LEVEL carry state between these calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LiquidVolumeFX;
using System;
using Pixelplacement;
using EnumTypes;

/// <summary>
/// 실습 - 표준물질 제조
/// </summary>
public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    /// <summary>
    /// Opens or closes the two tong handles by turning them in opposite directions around local Z.
    /// When opening, only the names "B.T1.250_1" and "B.T1.500_1" are matched; any other name
    /// leaves the handles as they are.
    /// </summary>
    private void RotateTongs(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            switch (obj.name)
            {
                // This name opens the handles to -5 and +5 degrees. The "B.T1.500_1" case below
                // opens them less, to -2.3 and +2.3.
                case "B.T1.250_1":
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -5f));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 5f));
                    break;
                case "B.T1.500_1":
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -2.3f));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 2.3f));
                    break;
            }
        }
        else
        {
            // Closing resets both handles to zero rotation whatever the object's name is, so
            // CompletedGloveHandAction can close the tongs for any object.
            m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }

    }

    /// <summary>
    /// Turns the opener and switches the water stream with it. Both directions pass
    /// CompleteRotation as the callback, so what happens after the turn depends on the stage at
    /// that moment.
    /// </summary>
    private void OpenDistilledWaterOpener(GameObject obj, bool opening)
    {
        if (opening)
        {
            // LiquidState is set before the rotation and the emitter start, so code reading it
            // sees the flow as on from the first frame of the turn.
            LiquidState = true;
            StartCoroutine(RotateObj(obj, null, new Vector3(0f, 270f, 0f), true, opening, CompleteRotation));
            m_DistilledWaterOpenerEmitterObj.SetActive(true);
            if (m_DistilledWaterInObjLiquidVolume != null)
            {
                // Turbulence is only applied when a receiving liquid volume is assigned; with
                // none, the opener still turns and the emitter still shows.
                m_DistilledWaterInObjLiquidVolume.turbulence2 = 0.1f;
            }
        }
        else
        {
            // Closing runs in reverse order: the flag is cleared and the emitter hidden before the
            // opener turns back to zero, so no stream shows during the closing turn.
            LiquidState = false;
            m_DistilledWaterOpenerEmitterObj.SetActive(false);
            StartCoroutine(RotateObj(obj, null, new Vector3(0f, 0f, 0f), true, opening, CompleteRotation));
        }

    }

    /// <summary>
    /// Adds one fill step to the first LiquidVolume under obj and is meant to be called repeatedly
    /// while liquid is poured. A missing volume, or one already at the full level, clears
    /// LiquidState and invokes the callback once, which ends the pour. The step size is a quarter
    /// of the container's full level, multiplied by calcTime.
    /// </summary>
    private void LiquidVolumeControl(GameObject obj, float calcTime, Action<GameObject> callback)
    {
        var volume = obj.GetComponentInChildren<LiquidVolume>();
        if (volume == null || volume.level == FILL_LIQUID_FULL_LEVEL)
        {
            LiquidState = false;
            callback?.Invoke(obj);
            return;
        }
        // The full level is chosen by the object's exact name and written to the shared
        // FILL_LIQUID_FULL_LEVEL field, so other code that reads that field afterward sees the
        // value chosen here. Names that are not listed fall to 0.41.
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
        // Worked example: for "B.T1.250_1" the full level is 0.4, so containerCapacity is 0.1.
        // With a calcTime of 0.02 each step adds 0.002, and filling from empty takes 200 calls,
        // which means a summed calcTime of 4.
        float containerCapacity = FILL_LIQUID_FULL_LEVEL / 4;
        float flowRate = calcTime * containerCapacity;

        // A step can carry the level past the target. The next call then clamps it to exactly the
        // target, and the call after that finds it equal and takes the early exit, which clears
        // LiquidState and fires the callback.
        if (volume.level < FILL_LIQUID_FULL_LEVEL)
        {
            volume.level += flowRate;
            volume.turbulence2 = 0.1f;
        }
        else if (volume.level >= FILL_LIQUID_FULL_LEVEL)
        {
            volume.level = FILL_LIQUID_FULL_LEVEL;
        }
    }

    /// <summary>
    /// Flies obj to the first child of the director's target camera along the given spline, moving
    /// the spline's anchors so that the path starts at the object and ends at that child. Anchors
    /// with other names are left where they are.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }
        // The object is parented to the camera child before the tween starts. Setting
        // Transform.parent keeps the world position, so the motion starts from where the object
        // stands and then follows the camera while it moves.
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

        // The Pixelplacement spline tween runs from 0 to 1 over one second with ease-in-out, no
        // loop and no facing along the path, and it invokes callback when it completes. The scale
        // animation runs at the same time as a separate coroutine.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(AnimationScale(obj, 1f, true));
    }
    /// <summary>
    /// Moves obj from its current spot to the target along the spline. It then parents obj to the
    /// hood, UV-VIS group or table that the target's name indicates, and starts a rotation chosen
    /// by that place and the tool type.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                // For a target whose name contains "B.H2.500_1", the path ends at its
                // "Position_Pipet" child rather than at the target's own origin.
                if (target.name.Contains("B.H2.500_1"))
                {
                    anchor.gameObject.transform.position = target.transform.Find("Position_Pipet").gameObject.transform.position;
                }
                else
                {
                    anchor.gameObject.transform.position = target.transform.position;
                }
            }
        }
        // The parent checks match " Hood1" and " Hood2" with a leading space, and "UVVIS" with no
        // space. Any other target, including one whose name lacks that space, puts the object
        // under the table.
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
            obj.transform.parent = m_TableObj.transform;
        }
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(AnimationScale(obj, 1f, false));
        // The rotation checks match names differently from the parenting above: "Hood1" and
        // "Hood2" without the space, and "UVVIS " with a trailing space. So the parent and the
        // rotation can fall into different branches for the same target. Tool types not listed in
        // a switch get no rotation.
        if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
        {
            switch (GetToolType(obj))
            {
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f)));
                    break;
                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f)));
                    break;
                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f)));
                    break;
                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 90f)));
                    break;
            }

        }
        else if (target.name.Contains("UVVIS "))
        {
            switch (GetToolType(obj))
            {
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 180f)));
                    break;
                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 180f)));
                    break;
                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f)));
                    break;
                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f)));
                    break;
            }

        }
        else
        {
            switch (GetToolType(obj))
            {
                case ToolType.BEAKER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f)));
                    break;
                case ToolType.CYLINDER:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f)));
                    break;
                case ToolType.FLASK:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f)));
                    break;
                case ToolType.SAMPLE:
                    StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 0f)));
                    break;
            }
        }
    }
    /// <summary>
    /// Runs when the tong move finishes, and ignores its argument. The tong handle is parented to
    /// the held object first, so it travels with that object as the object is moved to
    /// m_CurrentTargetObj, after which MoveToCompleted runs.
    /// </summary>
    private void CompletedTongsAction(GameObject obj)
    {
        m_TongsHandle.transform.parent = m_FirstSelectObject.transform;

        MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, m_CurrentTargetObj, MoveToCompleted);

    }

    /// <summary>
    /// Hides the glove hand and closes the tongs, using RotateTongs' close branch, which does not
    /// depend on the object's name.
    /// </summary>
    private void CompletedGloveHandAction(GameObject obj)
    {
        m_GloveHand.SetActive(false);
        RotateTongs(m_FirstSelectObject, false);
    }

    /// <summary>
    /// Completion callback for liquid animations. For the matching stage it records what was poured
    /// into the receiving object, stores it under m_OriginObject, stops the stream, and finally
    /// sends the pouring object back to where it came from.
    /// </summary>
    private void CompleteAnimateLiquidVolume(GameObject obj)
    {
        switch (m_State)
        {
            case ReferenceMaterialStage.OPEN_DISTILLEDWATEROPENER:
                // The amount recorded is the receiving object's liquid level at the end of the
                // animation, labelled with the origin object's name. Nothing is recorded when
                // GetOriginObjectName returns null.
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                }

                m_DistilledWaterOpenerEmitterObj.SetActive(false);
                // Only the first active powder particle in this else-if chain is checked. It is
                // hidden only if it sits under obj, so a powder in another container stays
                // visible.
                if (m_PowderParticle != null && m_PowderParticle.activeSelf)
                {
                    if (m_PowderParticle.transform.parent.gameObject == obj)
                    {
                        m_PowderParticle.SetActive(false);
                    }
                }
                else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                {
                    if (m_PowderParticleMetaVanadate.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMetaVanadate.SetActive(false);
                    }
                }
                else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                {
                    if (m_PowderParticleMolybdate.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMolybdate.SetActive(false);
                    }
                }
                else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                {
                    if (m_PowderParticleMonoAmmonium.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMonoAmmonium.SetActive(false);
                    }
                }
                break;
            case ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_FLASK:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                }

                m_DistilledWaterEmitterObj.SetActive(false);
                if (m_PowderParticle != null && m_PowderParticle.activeSelf)
                {
                    if (m_PowderParticle.transform.parent.gameObject == obj)
                    {
                        m_PowderParticle.SetActive(false);
                    }
                }
                else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                {
                    if (m_PowderParticleMetaVanadate.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMetaVanadate.SetActive(false);
                    }
                }
                else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                {
                    if (m_PowderParticleMolybdate.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMolybdate.SetActive(false);
                    }
                }
                else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                {
                    if (m_PowderParticleMonoAmmonium.transform.parent.gameObject == obj)
                    {
                        m_PowderParticleMonoAmmonium.SetActive(false);
                    }
                }
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK500:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                }
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
            case ReferenceMaterialStage.FILL_BEAKER1000_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER:
            case ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_BEAKER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    m_DistilledWaterEmitterObj.SetActive(false);
                }
                break;
            case ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    LiquidVolume volume = obj.GetComponentInChildren<LiquidVolume>();
                    SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), volume.level);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);
                }
                break;
            case ReferenceMaterialStage.MOVE_NITRICACID100_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    // The nitric-acid stages record a fixed amount, 100 here and 25 in the next
                    // case, named "질산", instead of reading a liquid level.
                    SolutionInfo solutionInfo = new SolutionInfo("질산", 100f);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);

                    if (SingleSceneObject<GLaboratoryToolInfo>.G != null)
                    {
                        // Scans every solution of every tool for a "질산" entry whose capacity
                        // equals STD_NITRICACID_VALUE. Any match sets the evaluation flag, and
                        // nothing here ever clears it.
                        List<LaboratoryToolInfo> list = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();
                        for (int idx = 0; idx < list.Count; idx++)
                        {
                            foreach (SolutionInfo solution in list[idx].GetAllSolutionInfo())
                            {
                                if (solution.Name == "질산" && solution.Capacity == STD_NITRICACID_VALUE)
                                {
                                    SingleSceneObject<GEvaluationUVVIS>.G.STD_NITRICACID_VOLUME = true;
                                }
                            }
                        }
                    }
                }
                break;
            case ReferenceMaterialStage.MOVE_NITRICACID25_TO_MESSZYLINDER:
                if (GetOriginObjectName() != null)
                {
                    SolutionInfo solutionInfo = new SolutionInfo("질산", 25);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    m_OriginObject.transform.Find("Emitter").gameObject.SetActive(false);

                    if (SingleSceneObject<GLaboratoryToolInfo>.G != null)
                    {
                        List<LaboratoryToolInfo> list = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();
                        for (int idx = 0; idx < list.Count; idx++)
                        {
                            foreach (SolutionInfo solution in list[idx].GetAllSolutionInfo())
                            {
                                if (solution.Name == "질산" && solution.Capacity == STD_NITRICACID_VALUE)
                                {
                                    SingleSceneObject<GEvaluationUVVIS>.G.STD_NITRICACID_VOLUME = true;
                                }
                            }
                        }
                    }
                }
                break;
            case ReferenceMaterialStage.FILL_MESSZYLINDER_TO_FLASK100:
                // With no first selected object the pour counts as distilled water. If the first
                // selected object's name contains "C.T3.100_1_STD", the 15 ppm flag is set
                // instead; any other object sets no flag.
                if (m_FirstSelectObject == null)
                {
                    SingleSceneObject<GEvaluationUVVIS>.G.DISTILLEDWATER_VOLUME = true;
                }
                else if (m_FirstSelectObject.name.Contains("C.T3.100_1_STD"))
                {
                    SingleSceneObject<GEvaluationUVVIS>.G.STD_15PPM_VOLUME = true;
                }
                break;
        }

        // The source goes back to its origin position unless its name contains "DistilledWater" or
        // it is the current distilled-water-in object, which stays in place for further pours.
        if (m_OriginObject != null && !m_OriginObject.name.Contains("DistilledWater") && m_CurrentDistilledWaterInObj != m_OriginObject)
        {
            ObjectReturnToOriginPosition(m_OriginObject, MoveOriginPositionCompleted);
        }
    }

    /// <summary>
    /// Callback from RotateObj, where rotating tells whether the turn was the forward one or the
    /// return. The stage decides the reaction, and stages not listed do nothing.
    /// </summary>
    private void CompleteRotation(GameObject obj, GameObject target, bool rotating)
    {
        switch (m_State)
        {
            case ReferenceMaterialStage.OPEN_DISTILLEDWATEROPENER:
                // For the opener, turbulence is set again only after the closing turn has
                // finished.
                if (!rotating)
                {
                    if (m_DistilledWaterInObjLiquidVolume != null)
                    {
                        m_DistilledWaterInObjLiquidVolume.turbulence2 = 0.1f;
                    }
                }
                break;
            case ReferenceMaterialStage.MOVE_SPOID_TO_BEAKER:
                break;
            case ReferenceMaterialStage.MOVE_SPOID_TO_TABLE:
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER:
                SetStageStatus(ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_BEAKER);
                break;
            case ReferenceMaterialStage.MOVE_BEAKER1000_TO_MESSZYLINDER:
                // The stage is switched before the animations start, which is meant to make their
                // shared completion callback, CompleteAnimateLiquidVolume, take its
                // FILL_BEAKER1000_TO_MESSZYLINDER branch.
                SetStageStatus(ReferenceMaterialStage.FILL_BEAKER1000_TO_MESSZYLINDER);
                var srcLiquidVolume = obj.GetComponentInChildren<LiquidVolume>();
                var tagetLiquidVolume = target.GetComponentInChildren<LiquidVolume>();
                // The forward tilt starts two animations at once, draining the source from 0.4
                // toward the 900 target level and filling the target from 0 to the cylinder's full
                // level, both with 4f, and it shows the source's Emitter flow. The return tilt
                // only stills both surfaces.
                if (rotating)
                {
                    srcLiquidVolume.turbulence2 = 0.1f;
                    StartCoroutine(AnimateLiquidVolume(srcLiquidVolume, 0.4f, FILL_BEAKER1000_TARGET900_LEVEL, 4f, false, CompleteAnimateLiquidVolume));
                    StartCoroutine(AnimateLiquidVolume(tagetLiquidVolume, 0f, FILL_CYLINDER_FULL_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                    if (obj.transform.Find("Emitter").gameObject != null)
                    {
                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                        emitterObj.SetActive(true);
                        LiquidFlow flow = emitterObj.GetComponent<LiquidFlow>();
                        flow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
                        flow.Show();
                    }
                }
                else
                {
                    tagetLiquidVolume.turbulence2 = 0f;
                    srcLiquidVolume.turbulence2 = 0f;
                }
                break;
        }
    }
    /// <summary>
    /// Callback chain for the spoon. Each stage either finishes or advances the stage and starts a
    /// motion that calls back here, so one scoop passes from the dish through weighing to the
    /// table.
    /// </summary>
    private void CompletedSpoonAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case ReferenceMaterialStage.SPOON_ON_SAMPLE:
                // Scooping only sets a flag and clears the selection; the next click drives the
                // following stage.
                SpoonOnSample = true;
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.SPOON_ON_DISH:
                // Because the stage advances first and the tilt is started with true and this
                // method as its callback, the end of the tilt re-enters here in the
                // SAMPLE_IN_DISH_ON_MICROSCALE branch.
                SetStageStatus(ReferenceMaterialStage.SAMPLE_IN_DISH_ON_MICROSCALE);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-42.898f, -24.019f, 123.212f), true, CompletedSpoonAction));
                break;
            case ReferenceMaterialStage.SAMPLE_IN_DISH_ON_MICROSCALE:
                // Weighing and powder transfer happen only when a sample type is set. The move
                // back to the table below runs either way.
                if (m_Sampletype != SampleType.NONE)
                {
                    if (MicroScalePowerState)
                    {
                        if (!MicroScaleZeroState)
                        {
                            // The scale only changes while it is powered. Without zeroing, the
                            // shown reading is parsed and the sample weight added, for example
                            // "0.1200" plus 0.05 gives "0.1700" with four decimals. After zeroing,
                            // the value typed in the input field is shown instead.
                            float SetWeightValue = float.Parse(m_Scale_Text.text);
                            SetWeightValue += m_WeightSample;
                            SetMicroScaleText(SetWeightValue.ToString("N4"), true);
                        }
                        else
                        {
                            SetMicroScaleText(m_WeightValueInputField.text, true);
                        }
                    }

                    if (m_LastSelectObject != null)
                    {
                        // The powder for the selected sample type is handed from the spoon to the
                        // last selected object, passing false to PowderSetKinematic, so it stays
                        // with that container.
                        switch (m_Sampletype)
                        {
                            case SampleType.POTASSIUM:
                                PowderSetKinematic(m_PowderParticle, false);
                                m_PowderParticle.transform.parent = m_LastSelectObject.transform;
                                break;
                            case SampleType.METAVANADATE:
                                PowderSetKinematic(m_PowderParticleMetaVanadate, false);
                                m_PowderParticleMetaVanadate.transform.parent = m_LastSelectObject.transform;
                                break;
                            case SampleType.MOLYBDATE:
                                PowderSetKinematic(m_PowderParticleMolybdate, false);
                                m_PowderParticleMolybdate.transform.parent = m_LastSelectObject.transform;
                                break;
                            case SampleType.MONOAMMONIUM:
                                PowderSetKinematic(m_PowderParticleMonoAmmonium, false);
                                m_PowderParticleMonoAmmonium.transform.parent = m_LastSelectObject.transform;
                                break;
                        }
                    }
                    if (GetOriginObjectName() != null)
                    {
                        // The sample is recorded as its weight, m_WeightSample, rather than a
                        // liquid level.
                        SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), m_WeightSample);
                        SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, solutionInfo);
                        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    }
                }

                // The stage moves to SPOON_ON_TABLE first, so the move below calls back into the
                // table branch when it finishes. The rotation, started with false, calls nothing back.
                SetStageStatus(ReferenceMaterialStage.SPOON_ON_TABLE);
                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, null, CompletedSpoonAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 180f, 180f), false, CompletedSpoonAction));
                break;
            case ReferenceMaterialStage.SPOON_ON_TABLE:
                // Back at the table, the powder is passed true for PowderSetKinematic and the last
                // selected object's box collider is turned on again, so it can be clicked for the
                // next step.
                if (m_LastSelectObject != null)
                {
                    switch (m_Sampletype)
                    {
                        case SampleType.POTASSIUM:
                            PowderSetKinematic(m_PowderParticle, true);
                            break;
                        case SampleType.METAVANADATE:
                            PowderSetKinematic(m_PowderParticleMetaVanadate, true);
                            break;
                        case SampleType.MOLYBDATE:
                            PowderSetKinematic(m_PowderParticleMolybdate, true);
                            break;
                        case SampleType.MONOAMMONIUM:
                            PowderSetKinematic(m_PowderParticleMonoAmmonium, true);
                            break;
                    }
                    m_LastSelectObject.GetComponent<BoxCollider>().enabled = true;
                }
                // The spoon flags are reset and the scale door is closed, ending with
                // CompletedTransition, so the whole spoon sequence closes here.
                ShowHideWiperControl(m_FirstSelectObject, true);
                SpoonOnSample = false;
                m_FirstSelectObject = null;
                StartCoroutine(DoorTransition(m_MicroScale_Door, false, 0.5f, CompletedTransition));
                break;
        }
    }
}

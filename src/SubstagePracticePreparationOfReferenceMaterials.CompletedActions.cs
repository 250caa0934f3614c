/*
 * Callbacks that run when an animated move or rotation of a dish, cap, spoid, flask or beaker
 * finishes. Each one clears its moving flag and then branches on m_State, usually advancing the
 * stage and starting the next coroutine with the same callback. This chains the dish steps: move
 * to the vessel, tilt, release the powder, return and straighten, then clean up. The branches
 * share m_FirstSelectObject (the item being carried) and m_LastSelectObject (the receiving
 * vessel). Every stage must be set before its coroutine starts, because the callback reads m_State
 * when it fires.
 */
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    /// <summary>
    /// Advances the dish through its stages each time one of its animations completes. The flask,
    /// 500 beaker and 250 beaker paths repeat the same pattern with different powders and targets.
    /// </summary>
    private void CompletedDishAction(GameObject obj)
    {
        // Cleared before the switch, so even a state that matches no case releases the movement
        // lock.
        ObjectMoving = false;
        switch (m_State)
        {
            case ReferenceMaterialStage.MOVE_POWDER_TO_FLASK:
                // The next stage is set first so the tilt's completion lands in the DISH_ON_FLASK
                // branch.
                SetStageStatus(ReferenceMaterialStage.DISH_ON_FLASK);
                StartCoroutine(RotateObj(obj, new Vector3(-180, 180, 135), true, CompletedDishAction));
                break;
            case ReferenceMaterialStage.DISH_ON_FLASK:
                SetStageStatus(ReferenceMaterialStage.DISH_DROP_TO_FLASK);
                if (m_PowderParticle != null)
                {
                    // Parenting the powder to the receiving vessel makes it travel with that
                    // vessel. Turning off kinematic hands it to physics so it falls out of the
                    // tilted dish.
                    m_PowderParticle.transform.parent = m_LastSelectObject.transform;
                    PowderSetKinematic(m_PowderParticle, false);
                    obj.GetComponent<BoxCollider>().enabled = false;
                }
                // After the 1.5 s pause the callback fires again, now in DISH_DROP_TO_FLASK, which
                // sends the dish back.
                StartCoroutine(DelayDishMove(obj, 1.5f, CompletedDishAction));

                //오차실험 - Flask전달
                if (GetOriginObjectName() != null)
                {
                    // The contents are recorded as a name plus the weighed amount in
                    // m_WeightSample.
                    var info = new SolutionInfo("제1인산칼륨", m_WeightSample);

                    // The flask and both beaker branches store the contents on
                    // m_LastSelectObject.
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_LastSelectObject, info);
                    obj.GetComponent<BoxCollider>().enabled = false;
                }

                //UV-VIS(KH2PO4), KH2PO4 채점용 변수.
                if (MicroScalePowerState && MicroScaleZeroState && m_WeightSample == float.Parse(POTASSIUM_MICROSCALE_VALUE))
                {
                    // Set only when the scale is on, has been zeroed, and the weight exactly
                    // equals the parsed constant. Unlike the beaker branches, this check runs even
                    // when GetOriginObjectName returns null.
                    SingleSceneObject<GEvaluationUVVIS>.G.POTASSIUM_WEIGHT = true;
                }

                // Logs the tool contents after each powder transfer.
                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
            case ReferenceMaterialStage.DISH_DROP_TO_FLASK:
                SetStageStatus(ReferenceMaterialStage.EMPTY_DISH_ON_TABLE);
                // Both the return along m_DishSpline and the upright rotation take
                // CompletedDishAction, so the EMPTY_DISH_ON_TABLE branch can be reached from
                // either completion.
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90, 0, -90), false, CompletedDishAction));
                break;
            case ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER500:
                SetStageStatus(ReferenceMaterialStage.DISH_ON_BEAKER500);
                StartCoroutine(RotateObj(obj, new Vector3(-180, 180, 135), true, CompletedDishAction));
                break;
            case ReferenceMaterialStage.DISH_ON_BEAKER500:
                SetStageStatus(ReferenceMaterialStage.DISH_DROP_TO_BEAKER500);
                if (m_PowderParticleMetaVanadate != null)
                {
                    // Same release as the flask path, using the meta-vanadate powder object.
                    m_PowderParticleMetaVanadate.transform.parent = m_LastSelectObject.transform;
                    PowderSetKinematic(m_PowderParticleMetaVanadate, false);
                    obj.GetComponent<BoxCollider>().enabled = false;
                }
                StartCoroutine(DelayDishMove(obj, 1.5f, CompletedDishAction));

                //오차실험 - Beaker500전달
                if (GetOriginObjectName() != null)
                {
                    var info = new SolutionInfo("메타바나드산암모늄", m_WeightSample);

                    // This beaker's contents and weight check run only inside the
                    // GetOriginObjectName guard.
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_LastSelectObject, info);

                    //UV-VIS(NH4VO3), NH4VO3 채점용 변수.
                    if (MicroScalePowerState && MicroScaleZeroState && m_WeightSample == float.Parse(METAVANADATE_MICROSCALE_VALUE))
                    {
                        SingleSceneObject<GEvaluationUVVIS>.G.METAVANADATE_WEIGHT = true;
                    }
                }

                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
            case ReferenceMaterialStage.DISH_DROP_TO_BEAKER500:
                SetStageStatus(ReferenceMaterialStage.EMPTY_DISH_ON_TABLE);
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90, 0, -90), false, CompletedDishAction));
                break;
            case ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER250:
                SetStageStatus(ReferenceMaterialStage.DISH_ON_BEAKER250);
                StartCoroutine(RotateObj(obj, new Vector3(-180, 180, 135), true, CompletedDishAction));
                break;
            case ReferenceMaterialStage.DISH_ON_BEAKER250:
                SetStageStatus(ReferenceMaterialStage.DISH_DROP_TO_BEAKER250);
                if (m_PowderParticleMolybdate != null)
                {
                    // Same release pattern for the molybdate powder into the 250 beaker.
                    m_PowderParticleMolybdate.transform.parent = m_LastSelectObject.transform;
                    PowderSetKinematic(m_PowderParticleMolybdate, false);
                    obj.GetComponent<BoxCollider>().enabled = false;
                }
                StartCoroutine(DelayDishMove(obj, 1.5f, CompletedDishAction));

                //오차실험 - Beaker250전달
                if (GetOriginObjectName() != null)
                {
                    // Recorded on m_LastSelectObject like the other vessels.
                    var info = new SolutionInfo("몰리브덴산암모늄", m_WeightSample);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_LastSelectObject, info);

                    //UV-VIS(NH4)6Mo7O24·4H2O, (NH4)6Mo7O24·4H2O 채점용 변수.
                    if (MicroScalePowerState && MicroScaleZeroState && m_WeightSample == float.Parse(MOLYBDATE_MICROSCALE_VALUE))
                    {
                        // Like the other weight flags, requires a powered and zeroed scale and an
                        // exact match.
                        SingleSceneObject<GEvaluationUVVIS>.G.MOLYBDATE_WEIGHT = true;
                    }
                }
                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
            case ReferenceMaterialStage.DISH_DROP_TO_BEAKER250:
                SetStageStatus(ReferenceMaterialStage.EMPTY_DISH_ON_TABLE);
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90, 0, -90), false, CompletedDishAction));
                break;
            case ReferenceMaterialStage.EMPTY_DISH_ON_TABLE:
                // Re-enables the collider disabled during the drop, so the dish can be picked up
                // again.
                obj.GetComponent<BoxCollider>().enabled = true;

                // Frees the slot the dish held before it is written into its home slot.
                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
                // Each known dish name maps to a fixed slot; for example "D.T1.2" gives 35. Any
                // other name keeps -1.
                int index = -1;
                switch (obj.name)
                {
                    case "D.T1.1":
                        index = 34;
                        break;
                    case "D.T1.2":
                        index = 35;
                        break;
                    case "D.T1.3":
                        index = 36;
                        break;
                }
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, obj.name);

                // Re-freezes the powder that matches m_Sampletype. MONOAMMONIUM is handled here
                // although no drop branch in this method releases it.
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
                        default:
                            break;
                    }
                }

                // Closes the scale door over 0.5 s, with CompletedTransition run when it finishes.
                StartCoroutine(DoorTransition(m_MicroScale_Door, false, 0.5f, CompletedTransition));

                // Clearing the carried item ends the dish cycle, so the next pick starts fresh.
                m_FirstSelectObject = null;
                break;
        }
    }

    /// <summary>
    /// Only releases the cap lock; no stage changes when a cap animation ends.
    /// </summary>
    private void CompletedCapAction(GameObject obj)
    {
        CapMoving = false;
    }

    /// <summary>
    /// Spoid moves only advance the stage to the matching water step. Any other state just clears
    /// ObjectMoving.
    /// </summary>
    private void CompletedSpoidAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case ReferenceMaterialStage.MOVE_SPOID_TO_BEAKER:
                SetStageStatus(ReferenceMaterialStage.RAISE_WATER_TO_SPOID);
                // Clearing the selection lets the next click begin a new action.
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_SPOID_TO_FLASK:
                SetStageStatus(ReferenceMaterialStage.LOWER_WATER_TO_FLASK);
                m_FirstSelectObject = null;
                break;
        }
    }

    /// <summary>
    /// Most flask and cylinder moves end by pouring with the two-object RotateObj from the carried
    /// item into the target. Only some branches change the stage here.
    /// </summary>
    private void CompletedFlaskAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER:
                // No stage change here, so m_State stays MOVE_FLASK_TO_MESSZYLINDER after the pour
                // begins.
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1:
                // This arrival neither pours nor changes stage; it only drops the selection.
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK:
                // Only the distilled-water moves to the flask or beaker switch to a fill stage,
                // which the fill logic handles next.
                SetStageStatus(ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_FLASK);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER:
                SetStageStatus(ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_BEAKER);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK100:
                // This is the one branch that both changes the stage and starts a pour.
                SetStageStatus(ReferenceMaterialStage.FILL_MESSZYLINDER_TO_FLASK100);
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_BEAKER250_TO_FLASK500:
            case ReferenceMaterialStage.MOVE_BEAKER500_TO_FLASK500:
                // Both beaker-to-flask moves pour into the 500 flask the same way.
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            case ReferenceMaterialStage.MOVE_NITRICACID25_TO_MESSZYLINDER:
            case ReferenceMaterialStage.MOVE_NITRICACID100_TO_MESSZYLINDER:
            case ReferenceMaterialStage.MOVE_NITRICACID10_TO_MESSZYLINDER:
            case ReferenceMaterialStage.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER:
            case ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK1000:
                // The acid moves to the cylinder and the cylinder-to-1000 move share one
                // pour-and-release step.
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            // Unlisted states keep m_FirstSelectObject, so the carried item stays selected.
            default:
                break;
        }
    }

    /// <summary>
    /// Handles a single state; in any other state a finished beaker move only clears ObjectMoving.
    /// </summary>
    private void CompletedBeakerAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case ReferenceMaterialStage.MOVE_BEAKER1000_TO_MESSZYLINDER:
                // Pours the 1000 beaker into the cylinder and releases the selection.
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
        }
    }
}

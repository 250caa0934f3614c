/*
 * Completion callbacks for the sample-preparation stage's spoon, dish, cap, dropper (spoid), flask
 * and beaker animations. Each callback is handed to a motion coroutine such as RotateObj,
 * MoveSpoonToTargetObject, MoveDishToTargetObject or DelayDishMove, and runs when that motion
 * ends. The callbacks first clear the moving flag, then branch on m_State. Many branches set the
 * next state and start another motion with the same callback, so each step of a chain lands in the
 * next case. The chains share m_FirstSelectObject (the held tool), m_LastSelectObject (the
 * target), m_Sampletype and m_WeightSample, and log each transfer through GLaboratoryToolInfo.
 */
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// Spoon chain: SPOON_ON_DISH, then SAMPLE_IN_DISH_ON_MICROSCALE, then SPOON_ON_TABLE;
    /// SPOON_ON_SAMPLE only marks the spoon as loaded.
    /// </summary>
    void CompletedSpoonAction(GameObject obj)
    {
        // Cleared before the switch, so the flag is reset even when m_State matches no case.
        ObjectMoving = false;
        switch (m_State)
        {
            // The state is left unchanged and the selection is dropped, so the next click picks
            // where the loaded spoon goes.
            case PreparationOfAnalysisSample.SPOON_ON_SAMPLE:
                SpoonOnSample = true;
                m_FirstSelectObject = null;
                break;
            case PreparationOfAnalysisSample.SPOON_ON_DISH:
                // The state is advanced before the rotation starts, so the callback fired when the
                // tilt ends enters the SAMPLE_IN_DISH_ON_MICROSCALE case.
                SetStageStatus(PreparationOfAnalysisSample.SAMPLE_IN_DISH_ON_MICROSCALE);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-42.898f, -24.019f, 123.212f), true, CompletedSpoonAction));
                break;
            case PreparationOfAnalysisSample.SAMPLE_IN_DISH_ON_MICROSCALE:
                // With SampleType.NONE the scale reading, powder release and logging are skipped,
                // but the spoon is still sent back below.
                if (m_Sampletype != SampleType.NONE)
                {
                    if (MicroScalePowerState)
                    {
                        // A zeroed scale shows the entered weight as typed; otherwise the sample
                        // weight is added to the current reading, e.g. "0.1200" plus 0.05 becomes
                        // "0.1700" through the N4 format. m_Scale_Text must hold text that
                        // float.Parse accepts.
                        if (MicroScaleZeroState)
                        {
                            SetMicroScaleText(m_WeightValueInputField.text, true);
                        }
                        else
                        {
                            var weight = float.Parse(m_Scale_Text.text);
                            weight += m_WeightSample;
                            SetMicroScaleText(weight.ToString("N4"), true);
                        }
                    }
                    // Making the particles non-kinematic lets them fall under physics, and
                    // parenting them to the target keeps them with the dish when it moves later.
                    if (m_LastSelectObject != null)
                    {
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
                    // Records the sample name and weight against m_OriginObject in the shared tool
                    // info, then logs the whole list.
                    if (GetOriginObjectName() != null)
                    {
                        var info = new SolutionInfo(GetOriginObjectName(), m_WeightSample);
                        SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, info);
                        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    }
                }
                // SPOON_ON_TABLE is set before the spoon travels back along m_SpoonSpline, so the
                // next completion runs the SPOON_ON_TABLE case.
                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_TABLE);
                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, null, CompletedSpoonAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90, 180, 180), false, CompletedSpoonAction));

                break;
            // Once the spoon is back, the powder in the dish is frozen again and the dish's
            // collider is re-enabled so it can be picked. The target must carry a BoxCollider.
            case PreparationOfAnalysisSample.SPOON_ON_TABLE:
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
                ShowHideWiperControl(m_FirstSelectObject, true);
                SpoonOnSample = false;
                // Clearing the held object ends the spoon chain; the next selection starts fresh.
                m_FirstSelectObject = null;
                StartCoroutine(DoorTransition(m_MicroScale_Door, false, 0.5f, CompletedTransition)); // 미세저울 도어 닫힘
                break;
        }
    }

    /// <summary>
    /// Dish chains for three targets, each MOVE_POWDER_TO_x, then DISH_ON_x (tilt), then
    /// DISH_DROP_TO_x (pour), then EMPTY_DISH_ON_TABLE (dish returned), which ends in the final
    /// cleanup case.
    /// </summary>
    void CompletedDishAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_POWDER_TO_FLASK:
                SetStageStatus(PreparationOfAnalysisSample.DISH_ON_FLASK);
                // Tilts the dish over the flask; DISH_ON_FLASK is already set, so the tilt's end
                // runs the next case.
                StartCoroutine(RotateObj(obj, new Vector3(-180.0f, 180.0f, 135.0f), true, CompletedDishAction));
                break;
            case PreparationOfAnalysisSample.DISH_ON_FLASK:
                SetStageStatus(PreparationOfAnalysisSample.DISH_DROP_TO_FLASK);

                // In the flask path only the mono-ammonium particle object is released, whatever
                // m_Sampletype holds, and the dish's collider is switched off.
                if (m_PowderParticleMonoAmmonium != null)
                {
                    m_PowderParticleMonoAmmonium.transform.parent = m_LastSelectObject.transform;
                    PowderSetKinematic(m_PowderParticleMonoAmmonium, false);
                    obj.GetComponent<BoxCollider>().enabled = false;
                }

                // The dish waits 1.5 seconds before the callback returns it, since the state is
                // already DISH_DROP_TO_FLASK.
                StartCoroutine(DelayDishMove(obj, 1.5f, CompletedDishAction));
                if (GetOriginObjectName() != null)
                {
                    var info = new SolutionInfo(GetOriginObjectName(), m_WeightSample);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, info);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    // The evaluation flag needs the scale on and zeroed and m_WeightSample exactly
                    // equal to the parsed constant.
                    if (MicroScalePowerState && MicroScaleZeroState && m_WeightSample == float.Parse(MONOAMMONIUM_MICROSCALE_VALUE))
                    {
                        SingleSceneObject<GEvaluationUVVIS>.G.MONOAMMONIUMPHOSPHATE_WEIGHT = true;
                    }
                }
                break;
            case PreparationOfAnalysisSample.DISH_DROP_TO_FLASK:
                SetStageStatus(PreparationOfAnalysisSample.EMPTY_DISH_ON_TABLE);
                // The dish goes back along m_DishSpline while it rotates upright;
                // EMPTY_DISH_ON_TABLE is set first so the callback runs the cleanup case.
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90.0f, 0.0f, -90.0f), false, CompletedDishAction));
                break;
            case PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER500:
                SetStageStatus(PreparationOfAnalysisSample.DISH_ON_BEAKER500);
                // In the 500 path the particles are unfrozen before the tilt. The 250 path
                // unfreezes nothing at that step.
                switch (m_Sampletype)
                {
                    case SampleType.POTASSIUM:
                        PowderSetKinematic(m_PowderParticle, false);
                        break;
                    case SampleType.METAVANADATE:
                        PowderSetKinematic(m_PowderParticleMetaVanadate, false);
                        break;
                    case SampleType.MOLYBDATE:
                        PowderSetKinematic(m_PowderParticleMolybdate, false);
                        break;
                    case SampleType.MONOAMMONIUM:
                        PowderSetKinematic(m_PowderParticleMonoAmmonium, false);
                        break;
                }
                StartCoroutine(RotateObj(obj, new Vector3(-180.0f, 180.0f, 135.0f), true, CompletedDishAction));
                break;
            case PreparationOfAnalysisSample.DISH_ON_BEAKER500:
                SetStageStatus(PreparationOfAnalysisSample.DISH_DROP_TO_BEAKER500);
                // The powder simulation coroutine is started with this callback, and the state is
                // already DISH_DROP_TO_BEAKER500, so its end sends the dish home.
                StartCoroutine(DelayDishPowderSimulationSpeed(0.0f, 1.0f, 10.0f, true, CompletedDishAction));
                // Parenting the falling powder to the beaker keeps it with the beaker from then
                // on.
                switch (m_Sampletype)
                {
                    case SampleType.POTASSIUM:
                        m_PowderParticle.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.METAVANADATE:
                        m_PowderParticleMetaVanadate.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.MOLYBDATE:
                        m_PowderParticleMolybdate.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.MONOAMMONIUM:
                        m_PowderParticleMonoAmmonium.transform.parent = m_LastSelectObject.transform;
                        break;
                }
                if (GetOriginObjectName() != null)
                {
                    var info = new SolutionInfo(GetOriginObjectName(), m_WeightSample);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, info);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                }
                break;
            case PreparationOfAnalysisSample.DISH_DROP_TO_BEAKER500:
                SetStageStatus(PreparationOfAnalysisSample.EMPTY_DISH_ON_TABLE);
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90.0f, 0.0f, -90.0f), false, CompletedDishAction));
                break;
            case PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER250:
                SetStageStatus(PreparationOfAnalysisSample.DISH_ON_BEAKER250);
                StartCoroutine(RotateObj(obj, new Vector3(-180.0f, 180.0f, 135.0f), true, CompletedDishAction));
                break;
            case PreparationOfAnalysisSample.DISH_ON_BEAKER250:
                SetStageStatus(PreparationOfAnalysisSample.DISH_DROP_TO_BEAKER250);
                StartCoroutine(DelayDishPowderSimulationSpeed(0.0f, 1.0f, 10.0f, true, CompletedDishAction));
                switch (m_Sampletype)
                {
                    case SampleType.POTASSIUM:
                        m_PowderParticle.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.METAVANADATE:
                        m_PowderParticleMetaVanadate.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.MOLYBDATE:
                        m_PowderParticleMolybdate.transform.parent = m_LastSelectObject.transform;
                        break;
                    case SampleType.MONOAMMONIUM:
                        m_PowderParticleMonoAmmonium.transform.parent = m_LastSelectObject.transform;
                        break;
                }
                if (GetOriginObjectName() != null)
                {
                    // This path logs a fixed name literal instead of GetOriginObjectName(), though
                    // the null check still uses that method.
                    var info = new SolutionInfo("제1인산암모늄", m_WeightSample);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_OriginObject, info);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                }
                break;
            case PreparationOfAnalysisSample.DISH_DROP_TO_BEAKER250:
                SetStageStatus(PreparationOfAnalysisSample.EMPTY_DISH_ON_TABLE);
                MoveDishToTargetObject(m_FirstSelectObject, m_DishSpline, null, CompletedDishAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90.0f, 0.0f, -90.0f), false, CompletedDishAction));
                break;
            // Final dish step: collider back on, the dish's old slot in ObjectLocationControl
            // cleared to string.Empty, then a fixed slot assigned by name.
            case PreparationOfAnalysisSample.EMPTY_DISH_ON_TABLE:
                obj.GetComponent<BoxCollider>().enabled = true;
                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
                {
                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
                }
                // Maps D.T1.1, D.T1.2 and D.T1.3 to slots 34, 35 and 36. Any other name passes -1
                // to SetPositionIndex.
                int locationIndex = -1;
                switch (obj.name)
                {
                    case "D.T1.1":
                        locationIndex = 34;
                        break;
                    case "D.T1.2":
                        locationIndex = 35;
                        break;
                    case "D.T1.3":
                        locationIndex = 36;
                        break;
                }
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(locationIndex, obj.name);
                // The powder is frozen again now that it rests in the target.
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
                }
                // The scale door closes and the held object is cleared, which ends the dish chain.
                StartCoroutine(DoorTransition(m_MicroScale_Door, false, 0.5f, CompletedTransition)); // 미세저울 도어 닫힘
                m_FirstSelectObject = null;
                break;
        }
    }

    /// <summary>
    /// The cap keeps its own flag, separate from ObjectMoving, so this only marks the cap motion as
    /// finished.
    /// </summary>
    void CompletedCapAction(GameObject obj)
    {
        CapMoving = false;
    }

    /// <summary>
    /// Once the dropper reaches the beaker, the stage moves on to drawing water up; once it reaches
    /// the flask, it moves on to releasing water. Other states only clear the flag.
    /// </summary>
    void CompletedSpoidAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_SPOID_TO_BEAKER:
                SetStageStatus(PreparationOfAnalysisSample.RAISE_WATER_TO_SPOID);
                m_FirstSelectObject = null;
                break;
            case PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK:
                SetStageStatus(PreparationOfAnalysisSample.LOWER_WATER_TO_FLASK);
                m_FirstSelectObject = null;
                break;
        }
    }
    /// <summary>
    /// Flask-style completions. The two-object RotateObj overload is called without StartCoroutine
    /// and without a callback, so pouring from the held object into the target does not, by itself,
    /// advance the state here.
    /// </summary>
    void CompletedFlaskAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            // Only the selection is cleared; the state stays
            // MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1.
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1:
                m_FirstSelectObject = null;
                break;
            case PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            // The distilled-water moves switch to their FILL states, so the next input fills the
            // target instead of moving again.
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK:
                SetStageStatus(PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_FLASK);
                m_FirstSelectObject = null;
                break;
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER:
                SetStageStatus(PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_BEAKER);
                m_FirstSelectObject = null;
                break;
            // The state is changed before the pour starts, so the stage is already in
            // FILL_MESSZYLINDER_TO_FLASK100 while the cylinder tilts.
            case PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK100:
                SetStageStatus(PreparationOfAnalysisSample.FILL_MESSZYLINDER_TO_FLASK100);
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            case PreparationOfAnalysisSample.MOVE_BEAKER250_TO_FLASK500:
            case PreparationOfAnalysisSample.MOVE_BEAKER500_TO_FLASK500:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
            // All five states share the same step: the held vessel pours into the target and the
            // selection is cleared, with m_State unchanged.
            case PreparationOfAnalysisSample.MOVE_NITRICACID25_TO_MESSZYLINDER:
            case PreparationOfAnalysisSample.MOVE_NITRICACID100_TO_MESSZYLINDER:
            case PreparationOfAnalysisSample.MOVE_NITRICACID10_TO_MESSZYLINDER:
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER:
            case PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK1000:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
        }
    }
    /// <summary>
    /// Only MOVE_BEAKER1000_TO_MESSZYLINDER triggers a pour; any other state just clears
    /// ObjectMoving.
    /// </summary>
    void CompletedBeakerAction(GameObject obj)
    {
        ObjectMoving = false;
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_BEAKER1000_TO_MESSZYLINDER:
                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                m_FirstSelectObject = null;
                break;
        }
    }
}

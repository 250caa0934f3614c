/*
 * Moves lab objects in a sample-preparation practice scene along spline paths and reacts when each
 * move ends. Most move methods set ObjectMoving, pin a spline's StartAnchor to the object's
 * current position and its EndAnchor to a named child position, a slot position or a stored
 * origin, then tween the object over 1.5 seconds with ease-in-out and hand control to a completion
 * callback. Most completion handlers clear ObjectMoving and keep the slot table in
 * ObjectLocationControl in step with where objects now stand. They also drive follow-up effects
 * such as the tongs animation, the micro-scale readout, liquid turbulence and highlights. Callers
 * must set m_FirstSelectObject, m_LastSelectObject, m_CurrentTargetObj and m_State before starting
 * a move, because the callbacks read them after the tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Pixelplacement;
using LiquidVolumeFX;
using HighlightingSystem;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
	/// <summary>
	/// Runs when an object has reached the camera; the toolbar's move-button state decides whether
	/// this finishes a pick-up (HOLD_READY) or a put-down (LAY_READY), and the powder, pipette and
	/// camera steps at the end run in either case.
	/// </summary>
	private void MoveObjectToCameraCompleted(GameObject target )
	{
		#region HOLD_READY
        // The state is read once, and HOLD_READY and LAY_READY are separate values, so at most one
        // of the two regions below runs per call.
        ToolbarButtonState currentButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
		if( currentButtonState == ToolbarButtonState.HOLD_READY )
		{
			// USER HOLD READY
			target.transform.localPosition = Vector3.zero;
 	        SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			
			// The held object no longer stands on the table, so its slot entry is emptied; a
			// negative index means it was not recorded in any slot and nothing changes.
			if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
			{
				SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
			}
			
			// Tested against m_HoldObjectName, not the target's name: a held pipette turns on the
			// tweened, non-constant highlight on m_Hood2_Beaker500 and m_WasteBasketObj, while any
			// other held object shows the table target focus instead.
			if(m_HoldObjectName.Contains ("Pipette"))
			{ 
				
				m_Hood2_Beaker500.GetComponent<Highlighter>().enabled = true;
				m_Hood2_Beaker500.GetComponent<Highlighter>().tween = true;
				m_Hood2_Beaker500.GetComponent<Highlighter>().constant = false;
				
				m_WasteBasketObj.GetComponent<Highlighter>().enabled = true;
				m_WasteBasketObj.GetComponent<Highlighter>().tween = true;
				m_WasteBasketObj.GetComponent<Highlighter>().constant = false;
			}
			else
			{
				SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
			}
		}
		#endregion
		
		#region LAY_READY
        if( currentButtonState == ToolbarButtonState.LAY_READY )
		{
			// USER LAY READY
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			
			// An empty name means no put-down spot was chosen, so the slot table is left alone;
			// otherwise the chosen target's list index becomes the slot that records the held
			// object's name.
			if( m_MoveObjectPositionName != string.Empty )
			{
                int targetIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetIndex,m_HoldObjectName);
			}
			
			// Cleared after every put-down so a later one cannot reuse this target by mistake.
			m_MoveObjectPositionName = string.Empty;
		}
		#endregion
		
		#region Powder
		// Only the first active powder particle in this order is set back to non-kinematic; if
		// several are active, the later ones are left as they are.
		if(m_PowderParticle != null && m_PowderParticle.activeSelf )
		{
			PowderSetKinematic(m_PowderParticle, false);
		}
		else if(m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
		{
			PowderSetKinematic(m_PowderParticleMetaVanadate, false);
		}
		else if(m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
		{
			PowderSetKinematic(m_PowderParticleMolybdate, false);
		}
		else if(m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
		{
			PowderSetKinematic(m_PowderParticleMonoAmmonium, false);
		}
		#endregion
	
		if( target.name == "Pipette5000" )
		{
			SetOriginObjectName(target);
		}
		
		// The camera is unlocked last, after every state change above has been made.
		SingleSceneObject<GCameraDirector>.G.UnLock ();
	}
	
	/// <summary>
	/// First leg of a two-stage tip mount: MountPipetTip is called with true here and
	/// StartTipMountCompleted as its callback, which then starts the second leg.
	/// </summary>
	private void MovePipetToBoxCompleted(GameObject target )
	{
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted, true);
	}
	
	private void StartTipMountCompleted(GameObject target)
	{
        // The tip becomes a child of the pipette, 0.167 units along its local z axis, so it
        // travels with the pipette during the second MountPipetTip call.
        GameObject tip = GetPipetTip(target);
        tip.transform.parent = target.transform;
        tip.transform.localPosition = new Vector3(0f, 0f, 0.167f);
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
	}

	/// <summary>
	/// End of the tip-mount chain; clearing both selections means the next click starts a new
	/// selection instead of continuing this one.
	/// </summary>
	private void EndTipMountCompleted(GameObject target)
	{
		this.ObjectMoving = false;
        HighlightObj( target, false );
		this.m_FirstSelectObject = null;
		this.m_LastSelectObject = null;
	}
	
	/// <summary>
	/// Completion handler for MoveObjectToTarget (CompletedTransition passes it in); it rewrites
	/// the slot table, plays the tongs animation for hot-plate moves and applies state-specific
	/// follow-ups.
	/// </summary>
	private void MoveToCompleted(GameObject target )
	{
		this.ObjectMoving = false;
		
		// 已經放置物件在目標點，故先把目標點進行重置為空
		if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
		{
			SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
		}
			
		if(m_CurrentTargetObj != null)
		{
			// Pipettes are never entered in the slot table; any other object is recorded at the
			// slot of the target it landed on, as long as that target is in the target list (index
			// above -1).
			if( !m_FirstSelectObject.name.Contains("Pipette") && SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name) > -1 )
			{
                int targetIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetIndex,m_FirstSelectObject.name);
			}
				
			// Hood 1 positions 1 to 3 are the spots a beaker is taken to off the hot plate;
			// positions 4 and 5 are on the hot plate itself.
			switch(m_CurrentTargetObj.name)
			{
				case "Target Pos01 Hood1":
				case "Target Pos02 Hood1":
				case "Target Pos03 Hood1":
					// The flag is only reset when it was set, so the tongs play only when this 250
					// ml beaker is recorded as being on the hot plate.
					if( m_FirstSelectObject.name.Contains("B.T1.250") && Beaker250InHotPlate )
					{
						Beaker250InHotPlate = false;
						// The tongs go under the hot plate's parent and the spline's EndAnchor is
						// moved onto the tongs' current position; since the tween runs from 1 to
						// 0, it starts exactly where the tongs stand, runs back toward the
						// StartAnchor and then calls CompletedGloveHandAction.
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors)
						{
							if( anchor.name == "EndAnchor" )
							{
								anchor.gameObject.transform.position = m_TongsHandle.transform.position ;
							}
						}
						
						Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
					}
					else if( m_FirstSelectObject.name.Contains("B.T1.500") && Beaker500InHotPlate )
					{
						Beaker500InHotPlate = false;
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors)
						{
							if( anchor.name == "EndAnchor" )
							{
								anchor.gameObject.transform.position = m_TongsHandle.transform.position ;
							}
						}
						
						Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
					}
					break;
			
				// Putting a beaker onto the hot plate sets its flag without checking it first,
				// then plays the same tongs animation; a later move to hood 1 positions 1 to 3
				// reads that flag.
				case "Target Pos04 Hood1 HotPlate":
				case "Target Pos05 Hood1 HotPlate":
					if( m_FirstSelectObject.name.Contains("B.T1.250") )
					{
						Beaker250InHotPlate = true;	
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors)
						{
							if( anchor.name == "EndAnchor" )
							{
								anchor.gameObject.transform.position = m_TongsHandle.transform.position ;
							}
						}
						
						Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
					}
					else if( m_FirstSelectObject.name.Contains("B.T1.500") )
					{
						Beaker500InHotPlate = true;
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors)
						{
							if( anchor.name == "EndAnchor" )
							{
								anchor.gameObject.transform.position = m_TongsHandle.transform.position ;
							}
						}
						
						Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
					}
					break;
			}
		}
	
		switch( m_State )
		{
			case PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE:
				// Only a dish that landed on a target whose name contains "Target Pos49" changes
				// the scale: it shows ZERO_MICROSCALE_VALUE when MicroScaleZeroState is set,
				// otherwise DISH_MICROSCALE_VALUE, and m_DishState becomes MICROSCALE.
				if( m_CurrentTargetObj.name.Contains("Target Pos49") )
				{
                    if (this.MicroScaleZeroState) {
                        SetMicroScaleText(ZERO_MICROSCALE_VALUE,false);
                    }
                    else {
					    SetMicroScaleText(DISH_MICROSCALE_VALUE,false);
                    }
					m_DishState = DishState.MICROSCALE;

				}
				break;
			case PreparationOfAnalysisSample.OPEN_DISTILLEDWATEROPENER:
				// Both turbulence values go to 0 so the liquid surface stops moving, and the
				// reference is dropped once it has been used.
				if (m_DistilledWaterInObjLiquidVolume != null) {
	                m_DistilledWaterInObjLiquidVolume.turbulence1 = 0f;
	                m_DistilledWaterInObjLiquidVolume.turbulence2 = 0f;
	                m_DistilledWaterInObjLiquidVolume = null;
                }
				break;
			case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_TABLE:
				if(m_CurrentLiquidVolume)
				{
					m_CurrentLiquidVolume.turbulence1 = 0;
					m_CurrentLiquidVolume.turbulence2 = 0;
					m_CurrentLiquidVolume = null;
				}
				break;
		}
        
		// A spoon that has finished moving is no longer on the sample; the weight panel is hidden
		// if shown and the wiper control is shown for it.
		if(GetToolType(m_FirstSelectObject) == ToolType.SPOON)
		{
			SpoonOnSample = false;
			
			if(m_WeightPanel.activeSelf)
				m_WeightPanel.SetActive(false);
			
			ShowHideWiperControl(m_FirstSelectObject, true);
		}
		
		if(GetToolType(m_FirstSelectObject) == ToolType.SPOID)
		{
			ShowHideWiperControl(m_FirstSelectObject, true);
		}
		
		// Cleared last, because every step above still reads m_FirstSelectObject.
		m_FirstSelectObject = null;
	}
	
	private void MoveOriginPositionCompleted(GameObject target)
	{
		this.ObjectMoving = false;
	}
	
	/// <summary>
	/// Starts the next leg once a transition ends; any state not listed here only clears
	/// ObjectMoving.
	/// </summary>
	private void CompletedTransition()
	{
		this.ObjectMoving = false;
	
		switch( m_State )
		{
			case PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE:
	            MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, m_CurrentTargetObj, MoveToCompleted);
				break;
			case PreparationOfAnalysisSample.MOVE_POWDER_TO_FLASK:
                // The three powder states share the same steps: the scale shows
                // EMPTY_MICROSCALE_VALUE, then m_FirstSelectObject follows m_DishSpline to its
                // spot in m_LastSelectObject and CompletedDishAction runs.
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE,false);
                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
			case PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER500:
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE,false);
                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
			case PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER250:
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE,false);
                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
		}
	}
	
	private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;
		
		// The object is parented by the target's name, checked with a leading space (" Hood1",
		// then " Hood2"); every other target puts it under the table.
		if(targetObj.name.Contains(" Hood1"))
		{
			obj.transform.parent = m_Hood1Obj.transform;	
		}
		else if(targetObj.name.Contains(" Hood2"))
		{
			obj.transform.parent = m_Hood2Obj.transform;	
		}
		else
		{
			obj.transform.parent = m_TableObj.transform;
		}
		
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		GameObject sampleObj = null;
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				// Target Pos50 is the distilled-water station: the moving object becomes the
				// current distilled-water container, its origin name is stored and its
				// LiquidVolume is cached for MoveToCompleted to calm later.
				if(targetObj.name == "Target Pos50")
				{
					m_CurrentDistilledWaterInObj = m_FirstSelectObject;
					SetOriginObjectName(m_FirstSelectObject);
					m_DistilledWaterInObjLiquidVolume = m_CurrentDistilledWaterInObj.transform.GetComponentInChildren<LiquidVolume>();
					// The container's exact name picks a child of m_DistilledWaterTargetObj; for
					// example "F.T1.500_2" ends at Position_Flask500ml and "C.T1.100_1" ends at
					// Position_Messzylinder100ml.
					switch(m_FirstSelectObject.name)
					{
						case "F.T1.500_1":
						case "F.T1.500_2":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Flask500ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "F.T1.250_1":
						case "F.T1.250_2":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Flask250ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "F.T1.100_1":
						case "F.T1.100_2":
						case "F.T1.100_3":
						case "F.T1.100_4":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Flask100ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "B.T1.250_1":
						case "B.T1.250_2":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Beaker250ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "B.T1.500_1":
						case "B.T1.500_2":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Beaker500ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "B.T1.1000_1":
						case "B.T1.1000_2":
						case "B.T1.1000_3":
						case "B.T1.1000_4":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Beaker1000ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						case "C.T1.100_1":
						case "C.T1.100_2":
							sampleObj = m_DistilledWaterTargetObj.transform.Find("Position_Messzylinder100ml").gameObject;
							if(sampleObj)
							{
								anchor.gameObject.transform.position = sampleObj.transform.position;
							}
							break;
						// A name not listed above is not treated as a distilled-water container,
						// so it goes to the target's slot position like any other target.
						default:
							m_CurrentDistilledWaterInObj = null;
							// The target-list index is used straight into posList, so both lists
							// must share the same slot order.
							int i=SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                            anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[i];
							break;
					}
				}
				else
				{
					// Any other target: the end is the slot position, and the distilled-water
					// container, origin name and m_CalcPressTime are all reset.
					int i=SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                    anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[i];
					m_CurrentDistilledWaterInObj = null;
                    SetOriginObjectName(null);
                    m_CalcPressTime = 0;
				}
			}
		}
 
		// Runs the spline from 0 (StartAnchor) to 1 (EndAnchor), so the object starts from where
		// it already stands.
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}
	
	private void ObjectReturnToOriginPosition(GameObject obj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;	
		// m_FlaskSpline and MoveOriginPositionCompleted are used for every object sent back to its
		// origin.
		SplineAnchor[] anchors = m_FlaskSpline.GetComponentsInChildren<SplineAnchor>();
		// An object whose slot was cleared when it was picked up goes back to its home slot,
		// the one it stood on at the start.
		int i=SingleSceneObject<ObjectLocationControl>.G.GetObjectListPositionIndex(obj.name);
        // When the object still holds a slot, that slot wins; for example, home slot 3 with a
        // current record at 7 sends it to 7, while a cleared record sends it to 3.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
		{
            i=SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
		}
		
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[i];
			}
		}
		
		Tween.Spline(m_FlaskSpline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, MoveOriginPositionCompleted, true);
		// Starts at the same time as the tween, turning the object to the location entry with the
		// same index it is moving to.
		RotateObj(obj, SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[i], false);
	}
	
	/// <summary>
	/// Moves a cap between its closed spot on its container and an open spot on the table; state
	/// true opens it, false closes it, and ObjectMoving is not touched here.
	/// </summary>
	private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, Action<GameObject> callback)
	{
		const bool isOpen = true;

		GameObject sampleObj = null;
        // The container's name is the cap's name with "_Cap" removed, so a cap named "Flask_Cap"
        // belongs to a container named "Flask".
        string originObjectName = obj.name.ToString().Replace("_Cap", string.Empty);

		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				// While opening, the cap is still a child of its container; while closing, it sits
				// beside the container, so the container is found by name under the cap's parent.
				if(state)
				{
					sampleObj = obj.transform.parent.Find("Position Cap Close").gameObject;
				}
				else
				{
					Transform container = obj.transform.parent.Find(originObjectName);
					sampleObj = container.Find("Position Cap Close").gameObject;
				}
				
				if(sampleObj)
				{
					anchor.gameObject.transform.position = sampleObj.transform.position;
				}
			}
			
			if( anchor.name == "EndAnchor" )
			{
				if(state)
				{
					sampleObj = obj.transform.parent.Find("Position Cap Open").gameObject;
				}
				else
				{
					// When closing, the EndAnchor is the cap's current spot, because the tween
					// below runs backward from it.
					sampleObj = obj;
				}

				if(sampleObj)
				{
					anchor.gameObject.transform.position = sampleObj.transform.position;
				}
			}
		}

		// Reparenting happens only after the anchors are placed, because the Find calls above
		// depend on the cap's old parent.
		if( state == false )
		{	
			obj.transform.parent = obj.transform.parent.Find(originObjectName);
			// Closing runs the spline from 1 to 0: from the cap's current spot to the container's
			// Position Cap Close.
			Tween.Spline(spline, obj.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		}
		else if (state == isOpen )
		{
			// Opening lifts the cap out from under its container, so it no longer follows the
			// container's transform, and runs from Position Cap Close to Position Cap Open.
			obj.transform.parent = obj.transform.parent.parent;
			Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		}
	}
	
	private void MoveSpoonToTargetObject(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;
		
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				// With no target the spoon goes back to m_SpoonOriginPosition; otherwise it goes
				// to the target's Position_Spoon child.
				if( targetObj )
				{
					GameObject sampleObj = targetObj.transform.Find("Position_Spoon").gameObject;
					if(sampleObj)
					{
						anchor.gameObject.transform.position = sampleObj.transform.position;
					}
				}
				else
				{
					anchor.gameObject.transform.position = m_SpoonOriginPosition;
				}
			}
		}
		
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);	
	}
	
	private void MoveSpoidToTargetObject(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;
		
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				// With no target the EndAnchor is left wherever the last use of this spline put
				// it.
				if( targetObj )
				{
					GameObject sampleObj = targetObj.transform.Find("Position_Spoid").gameObject;
					if(sampleObj)
					{
						anchor.gameObject.transform.position = sampleObj.transform.position;
					}
				}
			}
		}
		
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);	
	}
	
	private void MoveObjectToFlask(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;
		
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				GameObject sampleObj = obj;
				// Checked in order and the first match wins; a name with no match keeps sampleObj
				// as the object itself, so the EndAnchor lands on its own position and the path
				// ends where it started.
				if(obj.name.Contains("D."))
				{
					sampleObj = targetObj.transform.Find("Position_Dish").gameObject;
				}
				else if(obj.name.Contains("P."))
				{
					// m_lowerPosition picks the lower pouring spot for objects whose name contains
					// "P.".
					if(m_lowerPosition)
					{
						sampleObj = targetObj.transform.Find("Position_Spoid_Lower").gameObject;
					}
					else
					{
						sampleObj = targetObj.transform.Find("Position_Spoid").gameObject;
					}
				}
				else if(obj.name.Contains("NitricAcid"))
				{
					sampleObj = targetObj.transform.Find("Position_NitricAcid").gameObject;
				}
				else if(obj.name.Contains("HydrochoricAcid"))
				{
					sampleObj = targetObj.transform.Find("Position_HydrochoricAcid").gameObject;
				}
				else if(obj.name.Contains("F.T1.1000_")||obj.name.Contains("F.H1.1000_"))
				{
					sampleObj = targetObj.transform.Find("Position_Flask").gameObject;
				}
				else if(obj.name.Contains("F.T1.500_")||obj.name.Contains("F.H1.500_"))
				{
					sampleObj = targetObj.transform.Find("Position_Flask500").gameObject;
				}
				else if(obj.name.Contains("F.T1.100_")||obj.name.Contains("F.T3.100_")||obj.name.Contains("F.H1.100_")||obj.name.Contains("F.H2.100_"))
				{
					// The trailing underscore keeps these names from matching 1000 ml flasks:
					// "F.T1.1000_1" does not contain "F.T1.100_" because a '0' follows "100".
					sampleObj = targetObj.transform.Find("Position_Flask100").gameObject;
				}
				else if(obj.name.Contains("B.T1.1000_"))
				{
					sampleObj = targetObj.transform.Find("Position_Beaker1000").gameObject;
				}
				else if(obj.name.Contains("B.T1.250_"))
				{
					sampleObj = targetObj.transform.Find("Position_Beaker250").gameObject;
				}
				else if(obj.name.Contains("B.T1.500_"))
				{
					sampleObj = targetObj.transform.Find("Position_Beaker500").gameObject;
				}
				else if(obj.name=="DistilledWater.H1"||obj.name=="DistilledWater.H2"||obj.name=="DistilledWater"||obj.name=="DistilledWater.T3")
				{
					sampleObj = targetObj.transform.Find("Position_DistilledWater").gameObject;
					m_DistilledWaterOnTable = false;
				}
				else if(obj.name.Contains("C."))
				{
					sampleObj = targetObj.transform.Find("Position_Messzylinder").gameObject;
				}

				if(sampleObj)
				{
					anchor.gameObject.transform.position = sampleObj.transform.position;
				}
			}
		}
		
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}
	
	private void MoveDishToTargetObject(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		this.ObjectMoving = true;
		
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors)
		{
			if( anchor.name == "StartAnchor" )
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			
			if( anchor.name == "EndAnchor" )
			{
				// With a target the dish goes to its Position_Dish child; with none, it returns to
				// the stored origin for its name.
				if(targetObj)
				{
					GameObject sampleObj = targetObj.transform.Find("Position_Dish").gameObject;
					if(sampleObj)
					{
						anchor.gameObject.transform.position = sampleObj.transform.position;
					}
				}
				else
				{
					// Only D.T1.1, D.T1.2 and D.T1.3 have stored origins; any other name leaves
					// the EndAnchor where it was.
					switch(obj.name)
					{
						case "D.T1.1":
							anchor.gameObject.transform.position = m_DishOriginPosition;
							break;
						case "D.T1.2":
							anchor.gameObject.transform.position = m_Dish2OriginPosition;
							break;
						case "D.T1.3":
							anchor.gameObject.transform.position = m_Dish3OriginPosition;
							break;
					}
				}
			}
		}
		
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}
}

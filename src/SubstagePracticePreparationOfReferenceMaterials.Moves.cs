/*
 * Animates lab objects for the reference-material preparation stage. Most move methods set a
 * Pixelplacement spline's StartAnchor to the object's current position. They set its EndAnchor to
 * a named child point, a table slot position or a stored origin, then tween the object along the
 * spline for 1.5 seconds into a completion callback. The callbacks clear ObjectMoving and keep two
 * lookups in step: ObjectLocationControl maps slot index to object name, and
 * TableTargetLocationControl maps target name to slot index. Many steps read m_FirstSelectObject,
 * m_LastSelectObject and m_CurrentTargetObj, so these must be set before a move starts and stay
 * set until its callback has run.
 */
using UnityEngine;
using UnityEngine.UI;
using LiquidVolumeFX;
using Pixelplacement;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
	/// <summary>
	/// Finishes a toolbar move. On HOLD_READY the picked-up object gives up its slot. On LAY_READY
	/// the slot chosen in m_MoveObjectPositionName takes m_HoldObjectName. Then any active powder
	/// is made non-kinematic again and the camera is unlocked.
	/// </summary>
	void MoveObjectToCameraCompleted(GameObject target){
		ToolbarButtonState toolBarState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
		// Dish or powder container or standard material 
		if(toolBarState == ToolbarButtonState.HOLD_READY){
			// Snaps the held object to the origin of its current parent.
			target.transform.localPosition = Vector3.zero;
			SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			// A negative index means the name sits in no slot. Clearing a slot writes
			// string.Empty, which is how an empty slot is marked.
			if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex (target.name) >= 0){
				SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty; // 格子內物件清除
			}
			
			// The focus is shown only when this object's slot is one of the slots listed for the
			// info panel.
			if(SingleSceneObject<TableTargetLocationControl>.G.m_InfoPanelPosIndexList.Contains (SingleSceneObject<TableTargetLocationControl>.G.GetObjectPositionIndex(target.name))){
				SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
			}
		}
		if(toolBarState == ToolbarButtonState.LAY_READY){
			SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			// An empty name means no lay target was picked, so no slot is written. The name is
			// cleared in every case so a stale target can't fill a slot on the next lay.
			if(m_MoveObjectPositionName != string.Empty){
				int positionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex (m_MoveObjectPositionName);
				SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionIndex, m_HoldObjectName); // 格子加入新物件
			}
			m_MoveObjectPositionName = string.Empty; // 清除移動到位置的資訊
		}

		// This is an else-if chain, so only the first active powder in this order is released. If
		// two were active, the later one would stay kinematic.
		if(m_PowderParticle != null && m_PowderParticle.activeSelf){
			PowderSetKinematic (m_PowderParticle, false);
		} else if(m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf){
			PowderSetKinematic (m_PowderParticleMetaVanadate, false);
		} else if(m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf){
			PowderSetKinematic (m_PowderParticleMolybdate, false);
		} else if(m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf){
			PowderSetKinematic (m_PowderParticleMonoAmmonium, false);
		}

		// The camera director may be absent from the scene, so it is checked before unlocking.
		if (SingleSceneObject<GCameraDirector>.G != null){
			SingleSceneObject<GCameraDirector>.G.UnLock ();
		}
	}

	void MovePipetToBoxCompleted(GameObject target){
		// Tip mounting runs as two tweens in a chain. The first ends in StartTipMountCompleted.
		// That one starts the second tween, with a last argument of false, which ends in
		// EndTipMountCompleted.
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted);
	}

	void StartTipMountCompleted(GameObject target){
		GameObject tip = GetPipetTip(target);
		// The tip is parented to the pipette before the second tween so it travels with the
		// pipette. The 0.167 offset is along the pipette's local z axis.
		tip.transform.parent = target.transform;
		// 技師說裝小頭偏差一些
		tip.transform.localPosition = new Vector3(0, 0, 0.167f);
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
	}

	void EndTipMountCompleted(GameObject target){
		// Ends the mount and clears both selections, so the next click starts a new selection.
		ObjectMoving = false;
		HighlightObj(target, false);
		m_FirstSelectObject = null;
		m_LastSelectObject = null;
	}
	
	/// <summary>
	/// Runs when MoveObjectToTarget arrives. It moves the slot record from the old slot to the
	/// target slot, runs the tongs animation for hot-plate moves, applies stage-specific results,
	/// and resets spoon and spoid state. m_FirstSelectObject must still be set on entry and is
	/// cleared at the end.
	/// </summary>
	void MoveToCompleted (GameObject target){
		ObjectMoving = false;
		if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0){
			SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty; // 格子內物件清除
		}

		// 輔助
		if(m_CurrentTargetObj != null) {
			// Pipettes are never recorded in a slot.
			if(!m_FirstSelectObject.name.Contains("Pipette")){
				// Targets with no slot return -1 and are not recorded.
				if(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name) > -1){
					int positionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
					SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionIndex, m_FirstSelectObject.name); // 格子加入新物件
				}
			}

			// Only Hood1 targets animate the tongs. Pos01 to Pos03 are off the hot plate, and
			// Pos04 and Pos05 are on it. The InHotPlate flags make sure leaving the plate only
			// plays the tongs when that beaker was on it.
			switch(m_CurrentTargetObj.name){
				case "Target Pos01 Hood1" :
				case "Target Pos02 Hood1" :
				case "Target Pos03 Hood1" :
					// Contains matches both "B.T1.250_1" and "B.T1.250_2".
					if(m_FirstSelectObject.name.Contains("B.T1.250") && Beaker250InHotPlate){
						Beaker250InHotPlate = false;
						// The tongs are parented next to the hot plate, then the EndAnchor is set
						// to where the tongs stand now.
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors){
							if(anchor.name == "EndAnchor"){
								anchor.gameObject.transform.position = m_TongsHandle.transform.position;
							}
						}
						// The start percentage is 0.75 + 0.25 = 1 and the end is 0, so the tween
						// runs backwards. The tongs start at the EndAnchor just placed on them,
						// with no jump, and finish at the spline's StartAnchor.
						Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0.75f +0.25f, 0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction,true);
					} else if(m_FirstSelectObject.name.Contains("B.T1.500") && Beaker500InHotPlate){
						Beaker500InHotPlate = false;
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors){
							if(anchor.name == "EndAnchor"){
								anchor.gameObject.transform.position = m_TongsHandle.transform.position;
							}
						}
						Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0.75f +0.25f, 0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction,true);
					} 	
					break;
				
				case "Target Pos04 Hood1 HotPlate" :
				case "Target Pos05 Hood1 HotPlate" :
					// Placing either beaker on the hot plate sets its flag. The same backward
					// tongs tween then plays.
					if(m_FirstSelectObject.name.Contains("B.T1.250")){
						Beaker250InHotPlate = true;
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;	
						SplineAnchor[] anchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors){
							if(anchor.name == "EndAnchor"){
								anchor.gameObject.transform.position = m_TongsHandle.transform.position;
							}
						}
						Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0.75f +0.25f, 0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction,true);
						
					} else if(m_FirstSelectObject.name.Contains("B.T1.500")){
						Beaker500InHotPlate = true;
						m_TongsHandle.transform.parent = m_HotPlate.transform.parent.transform;
						SplineAnchor[] anchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
						foreach(SplineAnchor anchor in anchors){
							if(anchor.name == "EndAnchor"){
								anchor.gameObject.transform.position = m_TongsHandle.transform.position;
							}
						}
						Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0.75f +0.25f, 0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction,true);
					}
					break;
			}
		}

		switch (m_State){
			case ReferenceMaterialStage.MOVE_DISH_TO_MICROSCALE :
				// Only a target whose name contains "Target Pos49" updates the scale. The reading
				// depends on MicroScaleZeroState: the zero value if set, otherwise the dish value.
				if (m_CurrentTargetObj.name.Contains ("Target Pos49")) {
					if (MicroScaleZeroState) {
						SetMicroScaleText(ZERO_MICROSCALE_VALUE);
					} else {
						SetMicroScaleText(DISH_MICROSCALE_VALUE);
					}
					m_DishState = DishState.MICROSCALE;
				}
				break;
			case ReferenceMaterialStage.MOVE_DISH_TO_TABLE :
				// Any target counts in this stage, not only a table slot.
				m_DishState = DishState.TABLE1; // 初始置於table1
				break;
			case ReferenceMaterialStage.OPEN_DISTILLEDWATEROPENER :
				// Stops the pour turbulence and drops the cached liquid so the next pour starts
				// from a new lookup.
				if (m_DistilledWaterInObjLiquidVolume != null){
					m_DistilledWaterInObjLiquidVolume.turbulence1 = 0f;
					m_DistilledWaterInObjLiquidVolume.turbulence2 = 0f;
					m_DistilledWaterInObjLiquidVolume = null;
				}
				break;
			case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_TABLE :
				// This is Unity's bool test, which is also false for a destroyed component.
				if (m_CurrentLiquidVolume) {
					m_CurrentLiquidVolume.turbulence1 = 0f;
					m_CurrentLiquidVolume.turbulence2 = 0f;
					m_CurrentLiquidVolume = null;
				}
				break;
		}

		// Putting the spoon down ends sampling, hides the weight panel and shows the wiper control
		// again.
		if(GetToolType(m_FirstSelectObject) == ToolType.SPOON){
			SpoonOnSample = false;
			if(m_WeightPanel.activeSelf) m_WeightPanel.SetActive(false);
			ShowHideWiperControl(m_FirstSelectObject, true);
		}

		if(GetToolType(m_FirstSelectObject) == ToolType.SPOID){
			ShowHideWiperControl(m_FirstSelectObject, true);
		}

		// Cleared last, because every step above still reads it.
		m_FirstSelectObject = null;
	}
		
	void MoveOriginPositionCompleted (GameObject target){
		// Only ends the move. The slot record is left as it was.
		ObjectMoving = false;
	}

	/// <summary>
	/// Runs after a transition animation and starts the follow-up move for the current stage.
	/// ObjectMoving is cleared here, and the next move method sets it again. The three powder
	/// stages behave the same way: the scale shows empty, then the dish tweens to
	/// m_LastSelectObject.
	/// </summary>
	void CompletedTransition(){
		ObjectMoving = false;
		switch (m_State){
			case ReferenceMaterialStage.MOVE_DISH_TO_MICROSCALE :
				MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, m_CurrentTargetObj, MoveToCompleted);
				break;
			case ReferenceMaterialStage.MOVE_POWDER_TO_FLASK :
				SetMicroScaleText(EMPTY_MICROSCALE_VALUE);
				MoveObjectToFlask (m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
			case ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER500 :
				SetMicroScaleText(EMPTY_MICROSCALE_VALUE);
				MoveObjectToFlask (m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
			case ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER250 :
				SetMicroScaleText(EMPTY_MICROSCALE_VALUE);
				MoveObjectToFlask (m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
				break;
		}
	}

	/// <summary>
	/// Moves obj onto targetObj. Every target gets the position stored for its slot, except the
	/// distilled-water spot, Target Pos50, which uses fixture points instead.
	/// </summary>
	void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback){
		ObjectMoving = true;

		// Unity keeps world position when parent is set, so the StartAnchor read below is
		// unaffected. The leading space in " Hood1" is part of the match.
		if(targetObj.name.Contains(" Hood1"))
			obj.transform.parent = m_Hood1Obj.transform;
		else if(targetObj.name.Contains(" Hood2")) 
			obj.transform.parent = m_Hood2Obj.transform;
		else 
			obj.transform.parent = m_TableObj.transform;

		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		GameObject flaskBottom = null;
		// Stays 0 only when the EndAnchor takes a fixture point, because every slot branch
		// overwrites it.
		int targetListPositionIndex = 0;
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}

			// 看是移動到哪一個位置
			if(anchor.name == "EndAnchor"){
				// At Target Pos50 the object is recorded as the distilled-water container, and its
				// LiquidVolume is cached for the pour. Each container size maps to its own named
				// point under m_DistilledWaterTargetObj.
				if(targetObj.name == "Target Pos50"){
					m_CurrentDistilledWaterInObj = m_FirstSelectObject;
					SetOriginObjectName(m_FirstSelectObject); // 將選擇物件名稱存起來，為了後續歸位用
					// 取得liquidVolume元件用來做脫模水倒出的動畫
					m_DistilledWaterInObjLiquidVolume = m_CurrentDistilledWaterInObj.transform.GetComponentInChildren<LiquidVolume>();
					switch(m_FirstSelectObject.name){
						case "F.T1.500_1" :
						case "F.T1.500_2" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Flask500ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "F.T1.250_1" :
						case "F.T1.250_2" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Flask250ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "F.T1.100_1" :
						case "F.T1.100_2" :
						case "F.T1.100_3" :
						case "F.T1.100_4" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Flask100ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "B.T1.250_1" :
						case "B.T1.250_2" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Beaker250ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "B.T1.500_1" :
						case "B.T1.500_2" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Beaker500ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "B.T1.1000_1" :
						case "B.T1.1000_2" :
						case "B.T1.1000_3" :
						case "B.T1.1000_4" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Beaker1000ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						case "C.T1.100_1" :
						case "C.T1.100_2" :
							flaskBottom = m_DistilledWaterTargetObj.transform.Find("Position_Messzylinder100ml").gameObject;
							if(flaskBottom){
								anchor.gameObject.transform.position = flaskBottom.transform.position;
							}
							break;
						// These two go to the slot position but stay recorded as the
						// distilled-water container.
						case "F.T1.1000_5" :
						case "F.T1.100_5" :
							targetListPositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
							anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[targetListPositionIndex];
							break;
						default :
							// Other objects at Pos50 go to the slot position and are not treated
							// as containers.
							m_CurrentDistilledWaterInObj = null;
							targetListPositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
							anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[targetListPositionIndex];
							break;
					}
				} else{
					// For any other target, the slot position is used and the distilled-water
					// tracking and saved origin name are cleared.
					targetListPositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
					anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[targetListPositionIndex];
					m_CurrentDistilledWaterInObj = null;
					SetOriginObjectName(null);
					m_CalcPressTime = 0f; // 補加純水時間歸零，不然會出現時間過長的情形，補加離開按對應位置要過1.5秒
				}
			}
		}

		// The tween runs forward, from 0 to 1, and passes obj to the callback on arrival.
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
		
	}
	
	/// <summary>
	/// Tweens obj back to its slot along m_FlaskSpline and restores that slot's rotation at the
	/// same time. The move ends in MoveOriginPositionCompleted.
	/// </summary>
	void ObjectReturnToOriginPosition(GameObject obj, System.Action<GameObject> callback){
		ObjectMoving = true;
		SplineAnchor[] anchors = m_FlaskSpline.GetComponentsInChildren<SplineAnchor>();
		// Starts with the object's home slot index.
		int status = SingleSceneObject<ObjectLocationControl>.G.GetObjectListPositionIndex(obj.name); // 用來判斷歸位的位置
		// Reads the slot index before the move, since MoveToCompleted clears the slot once the
		// object arrives. An object whose slot was cleared when it was picked up keeps its home
		// slot, the one it stood on at the start.
		if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex (obj.name) >= 0){
			status = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
			
		}
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}
			if(anchor.name == "EndAnchor"){

				// An object with neither a slot nor a home slot leaves status at -1, and indexing
				// posList and m_LocationList with it throws.
				anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[status];
			}
		}
		Tween.Spline(m_FlaskSpline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, MoveOriginPositionCompleted,true);

		// Rotation starts together with the tween, using the m_LocationList entry at the same slot
		// index as posList.
		RotateObj(obj, SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[status], false);
		
	}

	/// <summary>
	/// Moves a cap between its closed and open points. When state is true, the cap is a child of
	/// the flask: it goes from "Position Cap Close" to "Position Cap Open" and is moved up one
	/// level in the hierarchy. When state is false, the cap sits beside its flask. It tweens from
	/// its own position to the closed point and is parented back into the flask. ObjectMoving is
	/// not touched.
	/// </summary>
	void MoveCapObjectToTable (GameObject obj, Spline spline, bool state, System.Action<GameObject> callback){
		bool capClose = true;
		GameObject flaskObj = null;
		// For example, "F.T1.100_1_Cap" gives "F.T1.100_1", the child holding the cap points.
		string flaskObjPosition = obj.name.Replace("_Cap", string.Empty);
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				if(state) flaskObj = obj.transform.parent.Find("Position Cap Close").gameObject;
				else {
					Transform subFlaskObj = obj.transform.parent.Find(flaskObjPosition);
					flaskObj = subFlaskObj.Find("Position Cap Close").gameObject;
				}
				if(flaskObj){
					anchor.gameObject.transform.position = flaskObj.transform.position;
				}
			}

			if(anchor.name == "EndAnchor"){
				if(state) flaskObj = obj.transform.parent.Find("Position Cap Open").gameObject;
				else {
					flaskObj = obj;
				}
				if(flaskObj){
					anchor.gameObject.transform.position = flaskObj.transform.position;
				}
			}
		}

		// The false branch runs the spline from 1 to 0. That starts at the EndAnchor, which is the
		// cap's own position, and ends on the closed point.
		if(state == false){
			obj.transform.parent = obj.transform.parent.Find(flaskObjPosition);
			Tween.Spline(spline, obj.transform, 1f, 0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);	
			
		}
		else if(state == capClose){
			obj.transform.parent = obj.transform.parent.parent;	
			Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
			
		}
	}

	/// <summary>
	/// A null target sends the spoon back to m_SpoonOriginPosition.
	/// </summary>
	void MoveSpoonToTargetObject(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback){
		ObjectMoving = true;

		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}
			if(anchor.name == "EndAnchor"){
				if(targetObj){
					GameObject targetPoint = targetObj.transform.Find("Position_Spoon").gameObject;
					if(targetPoint){
						anchor.gameObject.transform.position = targetPoint.transform.position;
					}
				}else {
					anchor.gameObject.transform.position = m_SpoonOriginPosition;
				}
			}
		}
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
	}

	void MoveSpoidToTargetObject(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback){
		ObjectMoving = true;

		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}
			// A null target leaves the EndAnchor wherever the last move placed it.
			if(anchor.name == "EndAnchor"){
				if(targetObj){
					GameObject targetPoint = targetObj.transform.Find("Position_Spoid").gameObject;
					if(targetPoint){
						anchor.gameObject.transform.position = targetPoint.transform.position;
					}
				}
			}
		}
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
	}

	/// <summary>
	/// Picks the EndAnchor from a chain of name tests in which the first match wins. "D." and "P."
	/// are tested before the container names. A name that matches none leaves targetPoint as obj
	/// itself, so the EndAnchor lands on the object's own position.
	/// </summary>
	void MoveObjectToFlask(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback){
		ObjectMoving = true;
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}
			if(anchor.name == "EndAnchor"){
				GameObject targetPoint = obj;
				if(obj.name.Contains("D.")) {
					targetPoint = targetObj.transform.Find("Position_Dish").gameObject;
				} else if(obj.name.Contains("P.")) {
					//Change spoid to lower position
					if(m_lowerPosition){
						targetPoint = targetObj.transform.Find("Position_Spoid_Lower").gameObject;
					}else{
						targetPoint = targetObj.transform.Find("Position_Spoid").gameObject;
					}
				} else if(obj.name.Contains("NitricAcid")){
					targetPoint = targetObj.transform.Find("Position_NitricAcid").gameObject;
				} else if(obj.name.Contains("HydrochoricAcid")){
					targetPoint = targetObj.transform.Find("Position_HydrochoricAcid").gameObject;
				} else if(obj.name.Contains("F.T1.1000_") || obj.name.Contains("F.H1.1000_")) {
					targetPoint = targetObj.transform.Find("Position_Flask").gameObject;
				} else if(obj.name.Contains("F.T1.500_") || obj.name.Contains("F.H1.500_")) {
					targetPoint = targetObj.transform.Find("Position_Flask500").gameObject;
				} else if(obj.name.Contains("F.T1.100_") || obj.name.Contains("F.T3.100_") || obj.name.Contains("F.H1.100_") || obj.name.Contains("F.H2.100_")) {
					targetPoint = targetObj.transform.Find("Position_Flask100").gameObject;
				} else if(obj.name.Contains("B.T1.1000_")) {
					targetPoint = targetObj.transform.Find("Position_Beaker1000").gameObject;
				} else if(obj.name.Contains("B.T1.250_")) {
					targetPoint = targetObj.transform.Find("Position_Beaker250").gameObject;
				} else if(obj.name.Contains("B.T1.500_")) {
					targetPoint = targetObj.transform.Find("Position_Beaker500").gameObject;
				} else if(obj.name == "DistilledWater.H1" || obj.name == "DistilledWater.H2" || obj.name == "DistilledWater" || obj.name == "DistilledWater.T3") {
					targetPoint = targetObj.transform.Find("Position_DistilledWater").gameObject;
				    // Pouring into a target means the distilled water is no longer counted as on
				    // the table.
				    m_DistilledWaterOnTable = false;
				}else if(obj.name.Contains("C.")) {
					targetPoint = targetObj.transform.Find("Position_Messzylinder").gameObject;
				}
				if(targetPoint){
					anchor.gameObject.transform.position = targetPoint.transform.position;
				}
			} 
		}
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
	}

	/// <summary>
	/// Tweens a dish to the target's "Position_Dish". With a null target, each of the three named
	/// dishes goes back to its stored origin. Any other name leaves the EndAnchor unchanged.
	/// </summary>
	void MoveDishToTargetObject(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback){
		ObjectMoving = true;
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
		foreach(SplineAnchor anchor in anchors){
			if(anchor.name == "StartAnchor"){
				anchor.gameObject.transform.position = obj.transform.position;
			}
			if(anchor.name == "EndAnchor"){
				if(targetObj){
					GameObject targetPoint = targetObj.transform.Find("Position_Dish").gameObject;
					if(targetPoint){
						anchor.gameObject.transform.position = targetPoint.transform.position;
					}
				} else {
					switch(obj.name){
						case "D.T1.1" :
							anchor.gameObject.transform.position = m_DishOriginPosition;
							break;
						case "D.T1.2" :
							anchor.gameObject.transform.position = m_Dish2OriginPosition;
							break;
						case "D.T1.3" :
							anchor.gameObject.transform.position = m_Dish3OriginPosition;
							break;
					}
				}
			}
		}
		Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback,true);
	}

	// 為了旋轉加入rotating判斷，旋轉到準備位置時，蒸餾水是標頭朝上
	void RotateDistilledWaterObj(GameObject obj, GameObject target, bool rotating){
		bool rotatingY = true; // 有些物件的入位角度並非與規定一樣，為了讓樓管功能能夠旋轉而設計
		// The first test checks the parent's name and the second the target's own name. A match
		// drops the -90 Y turn used on the table.
		if(target.transform.parent.gameObject.name.Contains("Hood1") ||  target.name.Contains("Hood2")){
			rotatingY = false;
		}
		
		// When rotating is true, X is -180 in place of -90. On the table that gives (-180, -90,
		// 90), and in a hood (-180, 0, 90). Both calls finish in CompletedFlaskRotate.
		if(rotating){
			
			if(rotatingY){
				StartCoroutine(RotateObj(obj, target, new Vector3(-180, -90f, 90), true, rotating, CompletedFlaskRotate));
			} else {
				StartCoroutine(RotateObj(obj, target, new Vector3(-180, 0f, 90), true, rotating, CompletedFlaskRotate));
			}			
		} else {
			if(rotatingY){
				StartCoroutine(RotateObj(obj, target, new Vector3(-90, -90f, 90), true, rotating, CompletedFlaskRotate));
			} else {
				StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0f, 90), true, rotating, CompletedFlaskRotate));
			}
		}
	}
}

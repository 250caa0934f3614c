/*
 * Drives the pouring visuals when one lab vessel is tilted over another. Given the poured object,
 * the object it is held over and whether the pour starts or stops, it picks a branch by the poured
 * object's exact name, and sometimes by the target's name or the current stage in m_State.
 * Starting a pour raises turbulence2 on the source, launches AnimateLiquidVolume coroutines that
 * move the source and target levels between fixed level constants, and turns on the source's
 * Emitter child as a LiquidFlow stream with the same duration. Stopping resets turbulence2 on the
 * vessels involved. Many steps are chosen by comparing the current level exactly with a constant,
 * so repeated pours walk a container through a chain of levels left by earlier calls, and the
 * color-reagent pours also set flags on the GEvaluationUVVIS scene object.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using LiquidVolumeFX;
public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour {
	/// <summary>
	/// obj is the vessel being tilted, target is what it is held over, and state is true when the
	/// pour begins and false when it ends. Every animation is started as a coroutine on this
	/// MonoBehaviour, so the method returns at once while levels keep changing over the next one to
	/// four seconds. CompleteAnimateLiquidVolume is passed to each of them as the completion
	/// callback.
	/// </summary>
	private void CompletedFlaskRotate(GameObject obj, GameObject target, bool state){
		// Cleared before any check, so every call clears ObjectMoving, including calls that return
		// early or match no case.
		ObjectMoving = false;
		// Source liquid, found anywhere under obj; it is null when obj has no LiquidVolume.
		LiquidVolume liquidVolume_0 = obj.GetComponentInChildren<LiquidVolume>();
		LiquidVolume liquidVolume_1 = null;
		// The source must have a LiquidVolume unless its name contains one of the three liquid
		// names. The acid cases below never read liquidVolume_0. Every other case name contains
		// none of those words, so reaching any of those cases means liquidVolume_0 is not null.
		if(!obj.name.Contains("DistilledWater") && !obj.name.Contains("NitricAcid") && !obj.name.Contains("HydrochoricAcid") && obj.GetComponentInChildren<LiquidVolume>() == null){
			return;
		}
		// When the target's name contains "Target Pos", liquidVolume_1 stays null. Every
		// target-side animation, color change, flag and turbulence reset below is then skipped,
		// while the source still drains and the stream still shows.
		if(!target.name.Contains("Target Pos")){
			liquidVolume_1 = target.GetComponentInChildren<LiquidVolume>();
		}
		// Exact, case-sensitive match on the source name; a name not listed here starts and stops
		// nothing.
		switch(obj.name){
		case "F.T1.1000_1":{
				if(state){
					// Turbulence stays at 0.1 for the whole pour and is set back to 0 only by a
					// later call with state false.
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, FILL_FLASK1000_TARGET920_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						// The receiving volume is restarted from 0 rather than from its current
						// level, so any earlier content in it is drawn as empty before it rises to
						// FILL_CYLINDER_TARGET80_LEVEL.
						StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0f, FILL_CYLINDER_TARGET80_LEVEL, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					}
					// Activates the Emitter child, then passes Init 0.4, a level constant and the
					// pour's duration before Show makes the stream visible. The same block, with
					// that case's duration, ends every starting branch below.
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
						liquidFlow.Show();
					}
				}
				else{
					// Stop branch: calms the target first if there is one, then the source.
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "F.T1.1000_2":
		case "F.T1.1000_3":
		case "F.T1.1000_4":
		case "F.T1.1000_5":{
				if(state){
					liquidVolume_0.turbulence2 = 0.1f;
					// Unlike F.T1.1000_1, the source restarts from the fixed level 0.41 instead of
					// its current level, and the pour lasts 4 seconds.
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, 0.41f, FILL_FLASK1000_TARGET900_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						// The receiving volume goes from 0 to FILL_CYLINDER_FULL_LEVEL over the
						// same 4 seconds.
						StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0f, FILL_CYLINDER_FULL_LEVEL, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
						liquidFlow.Show();
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "F.T1.100_5":{
				if(state){
					// Only a target named exactly "C.T3.100_1_STD" starts anything. Over any other
					// target a starting call only clears ObjectMoving.
					switch(target.name){
					case "C.T3.100_1_STD":{
							liquidVolume_0.turbulence2 = 0.1f;
							// Exact float checks form a chain. For example, a flask at
							// FILL_FLASK100_FULL_LEVEL goes to TARGET85; if that animation leaves
							// the level exactly at its end value, the next pour matches the
							// TARGET85 branch and goes to TARGET70, which no branch matches. If no
							// branch matches, the source is not animated, but the target and the
							// stream below still run.
							if(liquidVolume_0.level == FILL_FLASK100_FULL_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK100_FULL_LEVEL, FILL_FLASK100_TARGET85_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_0.level == 0.75f){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_0, 0.75f, FILL_FLASK100_TARGET80_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_0.level == FILL_FLASK100_TARGET90_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK100_TARGET90_LEVEL, FILL_FLASK100_TARGET75_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_0.level == FILL_FLASK100_TARGET85_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK100_TARGET85_LEVEL, FILL_FLASK100_TARGET70_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(liquidVolume_1 != null){
								// The target always animates from its current level to
								// FILL_CYLINDER_TARGET15_LEVEL, whichever source branch matched.
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET15_LEVEL, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
								liquidFlow.Show();
							}
						}break;
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;case "F.H1.500_1":{
				if(state){
					switch(target.name){
					// Both targets in this inner switch set the same color and use the same level
					// chain; C.H2.100_4 adds one more step.
					case "C.T3.100_2_ColorReagent":
					{
						liquidVolume_0.turbulence2 = 0.1f;
						// The color is set at the start of every pour into this target, before and
						// regardless of the level check.
						liquidVolume_0.liquidColor1 = COLOR_REAGENT_ALHPA40;
						// Chain of 0.8 → TARGET480 → TARGET460 → TARGET440 → TARGET420, one link
						// per pour, each step found by exact comparison with the current level.
						if(liquidVolume_0.level == 0.8f){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, 0.8f, FILL_FLASK500_TARGET480_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET480_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET480_LEVEL, FILL_FLASK500_TARGET460_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET460_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET460_LEVEL, FILL_FLASK500_TARGET440_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET440_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET440_LEVEL, FILL_FLASK500_TARGET420_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						if(liquidVolume_1 != null){
							// The target cylinder rises from its current level to
							// FILL_CYLINDER_TARGET20_LEVEL on each pour, so repeated pours leave
							// it at that level.
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET20_LEVEL, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						if(obj.transform.Find("Emitter").gameObject != null){
							GameObject emitter = obj.transform.Find("Emitter").gameObject;
							emitter.SetActive(true);
							LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
							liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
							liquidFlow.Show();
						}
					}break;
					case "C.H2.100_4":
					{
						liquidVolume_0.turbulence2 = 0.1f;
						liquidVolume_0.liquidColor1 = COLOR_REAGENT_ALHPA40;
						if(liquidVolume_0.level == 0.8f){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, 0.8f, FILL_FLASK500_TARGET480_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET480_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET480_LEVEL, FILL_FLASK500_TARGET460_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET460_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET460_LEVEL, FILL_FLASK500_TARGET440_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET440_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET440_LEVEL, FILL_FLASK500_TARGET420_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_0.level == FILL_FLASK500_TARGET420_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_FLASK500_TARGET420_LEVEL, FILL_FLASK500_TARGET400_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						if(liquidVolume_1 != null){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET20_LEVEL, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						if(obj.transform.Find("Emitter").gameObject != null){
							GameObject emitter = obj.transform.Find("Emitter").gameObject;
							emitter.SetActive(true);
							LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
							liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
							liquidFlow.Show();
						}
					}break;
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "B.T1.1000_1":
		case "B.T1.1000_2":
		case "B.T1.1000_3":
		case "B.T1.1000_4":{
				if(state){
					liquidVolume_0.turbulence2 = 0.1f;
					// Like the 1000 flasks above, the source restarts from a fixed 0.4 instead of
					// its current level.
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, 0.4f, FILL_BEAKER1000_TARGET900_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0f, FILL_CYLINDER_FULL_LEVEL, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
						liquidFlow.Show();
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "C.T1.100_1":
		case "C.T1.100_2":{
				if(state){
					// The current stage picks the behaviour. In any stage other than the two
					// below, a starting call animates nothing and shows no stream.
					switch(m_State){
					case ReferenceMaterialStage.FILL_MESSZYLINDER_TO_FLASK100:{
							liquidVolume_0.turbulence2 = 0.1f;
							// The source is drawn from FILL_CYLINDER_FULL_LEVEL down to 0,
							// whatever its current level.
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_CYLINDER_FULL_LEVEL, 0f, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							if(liquidVolume_1 != null){
								// The target restarts at 0.4 and fills to
								// FILL_FLASK100_FULL_LEVEL.
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0.4f, FILL_FLASK100_FULL_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
								liquidFlow.Show();
							}
						}break;
					case ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER:{
							liquidVolume_0.turbulence2 = 0.1f;
							StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_CYLINDER_FULL_LEVEL, 0f, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							if(liquidVolume_1 != null){
								// In this stage the target moves from its current level to 0.4
								// over the same 4 seconds in which the cylinder empties.
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.4f, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
								liquidFlow.Show();
							}
						}break;
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.T3.100_1_STD":{
				if(state){
					// Contains, so longer names that include "F.T3.100_4_15ppm" also match. An
					// empty source (level 0 or below) or any other target skips the whole pour,
					// stream included.
					if(target.name.Contains("F.T3.100_4_15ppm") && liquidVolume_0.level > 0f){
						liquidVolume_0.turbulence2 = 0.1f;
						// Drains the source completely in one pour, from its current level to 0.
						StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						if(liquidVolume_1 != null){
							// Sets the flask's level up to FILL_FLASK100_TARGET15_LEVEL. The
							// reagent pour further down checks for this exact level.
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK100_TARGET15_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						if(obj.transform.Find("Emitter").gameObject != null){
							GameObject emitter = obj.transform.Find("Emitter").gameObject;
							emitter.SetActive(true);
							LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
							liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
							// Stream color is set before Show. This case passes false with
							// NORMAL_LIQUID_COLOR, while the reagent case passes true with
							// COLOR_REAGENT_ALHPA50.
							liquidFlow.SetColor(false, NORMAL_LIQUID_COLOR);
							liquidFlow.Show();
						}
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.T3.100_2_ColorReagent":{
				if(state){
					// Any target whose name contains "F.T3.100_" qualifies, as long as the source
					// still holds liquid.
					if(target.name.Contains("F.T3.100_") && liquidVolume_0.level > 0f){
						liquidVolume_0.turbulence2 = 0.1f;
						StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						if(liquidVolume_1 != null){
							// The flask's color depends on which standard it is: 15ppm gets
							// ALHPA40, 10ppm ALHPA30, 5ppm ALHPA20 and blank ALHPA15, checked in
							// that order with Contains. A name matching none keeps its color.
							if(target.name.Contains("F.T3.100_4_15ppm")){
								liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA40;
							}
							else if(target.name.Contains("F.T3.100_3_10ppm")){
								liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA30;
							}
							else if(target.name.Contains("F.T3.100_2_5ppm")){
								liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA20;
							}
							else if(target.name.Contains("F.T3.100_1_blank")){
								liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA15;
							}
							if(liquidVolume_1.level <= 0.4f){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0.4f, FILL_FLASK100_TARGET20_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_1.level == FILL_FLASK100_TARGET05_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK100_TARGET25_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_1.level == FILL_FLASK100_TARGET10_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK100_TARGET30_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							else if(liquidVolume_1.level == FILL_FLASK100_TARGET15_LEVEL){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK100_TARGET35_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							// Exact names here, unlike the Contains checks above, so a longer name
							// gets its color but no flag. The flag is set when the pour starts,
							// not when it finishes. It is set even when no level branch matched,
							// and only when the target has a LiquidVolume.
							switch(target.name){
							case "F.T3.100_1_blank":{
									// Records that the blank flask has received color reagent;
									// each case below sets the matching flag for its standard.
									SingleSceneObject<GEvaluationUVVIS>.G.COLORREAGENT_BLANK_VOLUME = true;
								}break;
							case "F.T3.100_2_5ppm":{
									SingleSceneObject<GEvaluationUVVIS>.G.COLORREAGENT_5PPM_VOLUME = true;
								}break;
							case "F.T3.100_3_10ppm":{
									SingleSceneObject<GEvaluationUVVIS>.G.COLORREAGENT_10PPM_VOLUME = true;
								}break;
							case "F.T3.100_4_15ppm":{
									SingleSceneObject<GEvaluationUVVIS>.G.COLORREAGENT_15PPM_VOLUME = true;
								}break;
							}
						}
						if(obj.transform.Find("Emitter").gameObject != null){
							GameObject emitter = obj.transform.Find("Emitter").gameObject;
							emitter.SetActive(true);
							LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
							liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
							// The stream is given the reagent color with the first argument true
							// before it is shown.
							liquidFlow.SetColor(true, COLOR_REAGENT_ALHPA50);
							liquidFlow.Show();
						}
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "NitricAcid":
		case "NitricAcid.H1":
		case "NitricAcid.H2":{
				if(state){
					// The stage sets how high the cylinder is filled over 2 seconds: FULL for the
					// 100 stage, TARGET25 for the 25 stage and TARGET10 for the 10 stage. Other
					// stages start nothing.
					switch(m_State){
					case ReferenceMaterialStage.MOVE_NITRICACID100_TO_MESSZYLINDER:{
							if(liquidVolume_1 != null){
								// Fills from the cylinder's current level, so a cylinder that is
								// already partly filled only tops up to the stage's level.
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_FULL_LEVEL, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
								liquidFlow.Show();
							}
						}break;
					case ReferenceMaterialStage.MOVE_NITRICACID25_TO_MESSZYLINDER:{
							if(liquidVolume_1 != null){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET25_LEVEL, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
								liquidFlow.Show();
							}
						}break;
					case ReferenceMaterialStage.MOVE_NITRICACID10_TO_MESSZYLINDER:{
							if(liquidVolume_1 != null){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET10_LEVEL, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
								liquidFlow.Show();
							}
						}break;
					}
				}
				else{
					// Only the target is calmed, since the acid source never had its turbulence
					// raised.
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "HydrochoricAcid":
		case "HydrochoricAcid.H2":{
				if(state){
					switch(m_State){
					// Only this stage starts a hydrochloric acid pour; in every other stage a
					// starting call animates nothing.
					case ReferenceMaterialStage.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER:{
							if(liquidVolume_1 != null){
								StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_CYLINDER_TARGET30_LEVEL, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
							}
							if(obj.transform.Find("Emitter").gameObject != null){
								GameObject emitter = obj.transform.Find("Emitter").gameObject;
								emitter.SetActive(true);
								LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
								liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
								liquidFlow.Show();
							}
						}break;
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.H1.100_1":{
				if(state){
					// An empty source returns before any effect, so tilting an empty cylinder
					// shows no stream; ObjectMoving has already been cleared.
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					// Drains from the current level to 0 over 4 seconds, so the cylinder empties
					// completely on one pour.
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						switch(target.name){
						case "B.T1.250_1":
						case "B.T1.250_2":{
								// With C.H1.100_2 this forms a shared chain. A first pour from
								// here takes an empty 250 beaker to 0.225. A second pour from here
								// takes it to TARGET200, or one from C.H1.100_2 takes it to
								// TARGET125. A third pour from the other cylinder then moves it to
								// TARGET225, provided each animation ends exactly at its end
								// value.
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.225f, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.225f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET200_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER250_TARGET125_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						case "B.T1.500_1":
						case "B.T1.500_2":{
								// Only this cylinder recolors a 500 beaker, at the start of each
								// pour into it, before the level check.
								liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA15;
								if(liquidVolume_1.level <= 0f){
									// Same chain as the 250 beaker, using 0.176 as the first level
									// and the FILL_BEAKER500 constants for the rest.
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.176f, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.176f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET200_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER500_TARGET125_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
						liquidFlow.Show();
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.H1.100_2":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						switch(target.name){
						case "B.T1.250_1":
						case "B.T1.250_2":{
								if(liquidVolume_1.level <= 0f){
									// From empty this cylinder goes to
									// FILL_BEAKER250_TARGET25_LEVEL rather than 0.225, so a later
									// pour from C.H1.100_1 matches one of its branches only if
									// that constant equals 0.225 or TARGET125.
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET25_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.225f){
									// Counterpart of C.H1.100_1's step: 0.225 goes to TARGET125
									// here, and TARGET200 goes to TARGET225 below.
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET125_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER250_TARGET200_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						case "B.T1.500_1":
						case "B.T1.500_2":{
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET25_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.176f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET125_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER500_TARGET200_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
						liquidFlow.Show();
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.H1.100_3":
		case "C.H1.100_4":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					// The emptiness check uses the current level, but the animation is drawn from
					// FILL_CYLINDER_FULL_LEVEL down to 0.
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, FILL_CYLINDER_FULL_LEVEL, 0f, 4f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						// Same beaker chain as C.H1.100_1, but this case does not recolor the 500
						// beakers.
						switch(target.name){
						case "B.T1.250_1":
						case "B.T1.250_2":{
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.225f, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.225f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET200_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER250_TARGET125_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER250_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						case "B.T1.500_1":
						case "B.T1.500_2":{
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.176f, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.176f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET200_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER500_TARGET125_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_BEAKER500_TARGET225_LEVEL, 4f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 4f);
						liquidFlow.Show();
					}
				}
			}break;
		case "B.T1.250_1":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					// Empties this beaker into the target over 2 seconds.
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						// Any level at or below FILL_FLASK500_ZERO_LEVEL counts as empty. Together
						// with B.T1.500_1, either pour order ends at 0.62. For example, 250_1
						// first takes the flask to TARGET100 and 500_1 then takes TARGET100 to
						// 0.62; 500_1 first gives TARGET225 and 250_1 then gives 0.62.
						if(liquidVolume_1.level <= FILL_FLASK500_ZERO_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK500_TARGET100_LEVEL, 2f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_1.level == FILL_FLASK500_TARGET225_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.62f, 2f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
						liquidFlow.Show();
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "B.T1.500_1":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 2f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						// The target flask is recolored at the start of every pour from this
						// beaker, even when no level branch matches.
						liquidVolume_1.liquidColor1 = COLOR_REAGENT_ALHPA20;
						if(liquidVolume_1.level <= FILL_FLASK500_ZERO_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK500_TARGET225_LEVEL, 2f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
						else if(liquidVolume_1.level == FILL_FLASK500_TARGET100_LEVEL){
							StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.62f, 2f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 2f);
						liquidFlow.Show();
					}
				}
				else{
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
					liquidVolume_0.turbulence2 = 0f;
				}
			}break;
		case "C.H2.100_2":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						switch(target.name){
						// Only F.T1.1000_1 receives from this cylinder. Over any other target the
						// cylinder still drains and the stream still shows.
						case "F.T1.1000_1":{
								// Pairs with C.H2.100_3 so that either order ends at TARGET40. For
								// example, this cylinder first takes an empty flask to 0.1, and
								// C.H2.100_3 then takes 0.1 to TARGET40. The reverse order goes 0
								// → TARGET30, then TARGET30 → TARGET40 here.
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.1f, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_FLASK1000_TARGET30_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK1000_TARGET40_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
						liquidFlow.Show();
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.H2.100_3":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						switch(target.name){
						case "F.T1.1000_1":{
								if(liquidVolume_1.level <= 0f){
									// From empty, the flask is animated from an explicit 0 instead
									// of its current level.
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0f, FILL_FLASK1000_TARGET30_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == 0.1f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, FILL_FLASK1000_TARGET40_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
						liquidFlow.Show();
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		case "C.H2.100_1":
		case "C.H2.100_4":{
				if(state){
					if(liquidVolume_0.level <= 0f){
						return;
					}
					liquidVolume_0.turbulence2 = 0.1f;
					StartCoroutine(AnimateLiquidVolume(liquidVolume_0, liquidVolume_0.level, 0f, 1f, true, new Action<GameObject>(CompleteAnimateLiquidVolume)));
					if(liquidVolume_1 != null){
						switch(target.name){
						// Both C.H2.100_1 and C.H2.100_4 fill B.H2.500_1. An empty beaker goes to
						// TARGET80, and one at exactly TARGET20 goes to 0.176; any other level is
						// left unanimated.
						case "B.H2.500_1":{
								if(liquidVolume_1.level <= 0f){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, 0f, FILL_BEAKER500_TARGET80_LEVEL, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
								else if(liquidVolume_1.level == FILL_BEAKER500_TARGET20_LEVEL){
									StartCoroutine(AnimateLiquidVolume(liquidVolume_1, liquidVolume_1.level, 0.176f, 1f, false, new Action<GameObject>(CompleteAnimateLiquidVolume)));
								}
							}break;
						}
					}
					// The 1-second stream matches this case's 1-second level animations.
					if(obj.transform.Find("Emitter").gameObject != null){
						GameObject emitter = obj.transform.Find("Emitter").gameObject;
						emitter.SetActive(true);
						LiquidFlow liquidFlow = emitter.GetComponent<LiquidFlow>();
						liquidFlow.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, 1f);
						liquidFlow.Show();
					}
				}
				else{
					liquidVolume_0.turbulence2 = 0f;
					if(liquidVolume_1 != null){
						liquidVolume_1.turbulence2 = 0f;
					}
				}
			}break;
		}
	}
}

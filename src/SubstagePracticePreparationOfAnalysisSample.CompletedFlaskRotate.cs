/*
 * Turns a pour between two scene objects into liquid animations, keyed on the source object's
 * exact name, the target's name and, for some vessels, the current step held in m_State. When
 * state is true, a branch raises turbulence2, starts AnimateLiquidVolume coroutines that move the
 * source and destination LiquidVolume levels between fixed level constants, and shows the
 * LiquidFlow stream on the source's "Emitter" child. When state is false, the surfaces are stilled
 * by setting turbulence2 back to 0. A destination's next level is usually picked by matching its
 * current level against a chain of constants, so successive pours step it through that chain.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using System;
using LiquidVolumeFX;


public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// obj is the vessel being poured from and target is the object it was released over; state
    /// true starts a pour and state false ends it. Both LiquidVolume components are looked up among
    /// children, so the liquid mesh can sit anywhere under each model. Every animation started here
    /// is a coroutine on this MonoBehaviour that receives CompleteAnimateLiquidVolume as its
    /// callback, so this method only starts work and returns at once; whatever must happen when a
    /// pour finishes runs in that callback.
    /// </summary>
    private void CompletedFlaskRotate(GameObject obj, GameObject target, bool state)
    {
        // This runs before the guard below, so even an object that is rejected there, or that
        // returns early in a case, is left with ObjectMoving cleared.
        ObjectMoving = false; // 無論回到原位或已經旋轉 物件歸位 計算上顯示能否操作

        // src can be null at this point: the guard below lets names containing DistilledWater,
        // NitricAcid or HydrochoricAcid through without a LiquidVolume, and the acid cases further
        // down never read src.
        LiquidVolume src = obj.GetComponentInChildren<LiquidVolume>();
        // dst stays null when the target is a placeholder position or holds no LiquidVolume. Every
        // branch tests it before use, so a pour over empty space still animates the source and
        // shows the stream.
        LiquidVolume dst = null;

        // Objects without any liquid stop here unless their name contains one of the three reagent
        // names. A name containing DistilledWater matches none of the case labels below, so it
        // passes this check and falls through the switch with no effect beyond ObjectMoving.
        if (!obj.name.Contains("DistilledWater") && !obj.name.Contains("NitricAcid") && !obj.name.Contains("HydrochoricAcid") && obj.GetComponentInChildren<LiquidVolume>() == null)
        {
            return;
        }

        // A target whose name contains "Target Pos" is treated as having no receiving liquid, even
        // if a LiquidVolume exists somewhere beneath it.
        if (!target.name.Contains("Target Pos"))
            dst = target.GetComponentInChildren<LiquidVolume>();

        // Dispatch uses exact string equality on the source name, so a name with any suffix, such
        // as the "(Clone)" Unity appends to instantiated objects, matches no case and starts
        // nothing. Inside every case, state true starts the pour and state false resets
        // turbulence2 on the volumes that were found.
        switch (obj.name)
        {
            // This flask drains from its current level to FILL_FLASK1000_TARGET920_LEVEL, while a
            // receiving cylinder is always started from 0 instead of its current level, so a
            // second pour replays the cylinder fill from empty.
            case "F.T1.1000_1":
                {
                    if (state)
                    {
                        // turbulence2 is set here and is set back to 0 only by the state-false
                        // branch of the same case, so the surface keeps moving from the start of
                        // the pour until that call arrives.
                        src.turbulence2 = TURBULENCE2_VALUE;
                        // The source animation starts from src.level, so if the flask already sits
                        // at FILL_FLASK1000_TARGET920_LEVEL the coroutine runs from that level to
                        // itself for DURATION_TIME_FAST.
                        StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK1000_TARGET920_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            StartCoroutine(AnimateLiquidVolume(dst, 0, FILL_CYLINDER_TARGET80_LEVEL, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                        }

                        // The stream is shown only when the source has a child named "Emitter"
                        // carrying a LiquidFlow. In every branch of this method Init gets 0.4f,
                        // FILL_BEAKER250_TARGET25_LEVEL and the same duration constant the level
                        // animations of that branch use, so stream timing and level timing come
                        // from one value.
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        // Ending the pour only stills the two surfaces: this method stops no
                        // coroutine and hides no emitter, so animations started by the state-true
                        // call run on to their own end.
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // The four other 1000 flasks use fixed start levels instead of their current ones:
            // source from FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL to FILL_FLASK1000_TARGET900_LEVEL
            // and cylinder from 0 to FILL_CYLINDER_FULL_LEVEL, both at DURATION_TIME_SLOW.
            // Repeating the pour therefore replays the identical animation.
            case "F.T1.1000_2":
            case "F.T1.1000_3":
            case "F.T1.1000_4":
            case "F.T1.1000_5":
                {
                    if (state)
                    {
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL, FILL_FLASK1000_TARGET900_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            StartCoroutine(AnimateLiquidVolume(dst, 0, FILL_CYLINDER_FULL_LEVEL, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                        }

                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // This flask reacts only to a target named exactly C.T3.100_1_STD; with any other
            // target a state-true call starts nothing and does not even raise turbulence2, while a
            // state-false call still clears it.
            case "F.T1.100_5":
                {
                    if (state)
                    {
                        switch (target.name)
                        {
                            case "C.T3.100_1_STD":
                                src.turbulence2 = TURBULENCE2_VALUE;
                                // The source step is chosen by exact float equality on its current
                                // level. Tracing four pours from FILL_FLASK100_FULL_LEVEL: the
                                // first goes to TARGET85, and the next pour from TARGET85 goes to
                                // TARGET70. The TARGET95 and TARGET90 branches are reached only
                                // when the level was set to one of those constants elsewhere. A
                                // level matching none of the four leaves the source unanimated,
                                // but the cylinder and stream below still run.
                                if (src.level == FILL_FLASK100_FULL_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK100_TARGET85_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK100_TARGET95_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK100_TARGET80_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK100_TARGET90_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK100_TARGET75_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK100_TARGET85_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK100_TARGET70_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }

                                // The cylinder is animated from its current level to
                                // FILL_CYLINDER_TARGET15_LEVEL each time, so repeated pours always
                                // end it at that constant rather than adding to it. That level is
                                // what the C.T3.100_1_STD case later pours out.
                                if (dst != null)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET15_LEVEL, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                                }

                                if (obj.transform.Find("Emitter").gameObject != null)
                                {
                                    GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                    emitterObj.SetActive(true);
                                    LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                    emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                                    emitter.Show();
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // This flask pours into two named cylinders; both branches tint the source with
            // COLOR_REAGENT_ALHPA40 and step its level down a chain, and any other target leaves a
            // state-true call with no effect.
            case "F.H1.500_1":
                {
                    if (state)
                    {
                        switch (target.name)
                        {
                            case "C.T3.100_2_ColorReagent":
                                src.turbulence2 = TURBULENCE2_VALUE;
                                // The colour is written before the level coroutine starts, so the
                                // tint changes at once instead of at the end of the pour.
                                src.liquidColor1 = COLOR_REAGENT_ALHPA40;
                                // Example: a flask at FILL_FLASK500_TARGET480_LEVEL fails the
                                // first test and matches the second, so it animates to
                                // FILL_FLASK500_TARGET460_LEVEL. The chain here stops at TARGET440
                                // → TARGET420; a flask already at TARGET420 gets no source
                                // animation in this branch, though the cylinder fill and stream
                                // still start.
                                if (src.level == FILL_FLASK500_TARGET500_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET480_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET480_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET460_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET460_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET440_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET440_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET420_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }

                                // The C.T3.100_2_ColorReagent cylinder is driven from its current
                                // level to FILL_CYLINDER_TARGET20_LEVEL; the
                                // C.T3.100_2_ColorReagent case further down later drains it into
                                // the F.T3.100_ flasks.
                                if (dst != null)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET20_LEVEL, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                                }

                                if (obj.transform.Find("Emitter").gameObject != null)
                                {
                                    GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                    emitterObj.SetActive(true);
                                    LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                    emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                                    emitter.Show();
                                }
                                break;
                            // Identical to the branch above except that its chain has one more
                            // step, from FILL_FLASK500_TARGET420_LEVEL to
                            // FILL_FLASK500_TARGET400_LEVEL, so a flask that ended at TARGET420
                            // can still pour into this cylinder.
                            case "C.H2.100_4":
                                src.turbulence2 = TURBULENCE2_VALUE;
                                src.liquidColor1 = COLOR_REAGENT_ALHPA40;
                                if (src.level == FILL_FLASK500_TARGET500_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET480_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET480_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET460_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET460_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET440_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET440_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET420_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (src.level == FILL_FLASK500_TARGET420_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(src, src.level, FILL_FLASK500_TARGET400_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }

                                // The receiving cylinder again ends at
                                // FILL_CYLINDER_TARGET20_LEVEL; the C.H2.100_4 case further down
                                // drains it into B.H2.500_1.
                                if (dst != null)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET20_LEVEL, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                                }

                                if (obj.transform.Find("Emitter").gameObject != null)
                                {
                                    GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                    emitterObj.SetActive(true);
                                    LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                    emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                                    emitter.Show();
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // These beakers animate their own volume from FILL_BEAKER1000_EMPTY_DISCOLOR_LEVEL to
            // FILL_BEAKER1000_TARGET900_LEVEL, ignoring where the level currently is, while any
            // receiving cylinder goes from 0 to FILL_CYLINDER_FULL_LEVEL at DURATION_TIME_SLOW.
            case "B.T1.1000_1":
            case "B.T1.1000_2":
            case "B.T1.1000_3":
            case "B.T1.1000_4":
                {
                    if (state)
                    {
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, FILL_BEAKER1000_EMPTY_DISCOLOR_LEVEL, FILL_BEAKER1000_TARGET900_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            StartCoroutine(AnimateLiquidVolume(dst, 0, FILL_CYLINDER_FULL_LEVEL, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                        }

                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // These two cylinders behave differently per step: m_State picks between filling a 100
            // flask and emptying into a beaker. If m_State holds any other step, a state-true call
            // starts nothing and shows no stream.
            case "C.T1.100_1":
            case "C.T1.100_2":
                {
                    if (state)
                    {
                        switch (m_State)
                        {
                            case PreparationOfAnalysisSample.FILL_MESSZYLINDER_TO_FLASK100:
                                {
                                    src.turbulence2 = TURBULENCE2_VALUE;
                                    // Both start levels are fixed, not read: the cylinder runs
                                    // from FILL_CYLINDER_FULL_LEVEL down to 0 and the flask from
                                    // FILL_FLASK100_EMPTY_DISCOLOR_LEVEL up to
                                    // FILL_FLASK100_FULL_LEVEL, which is the level the F.T1.100_5
                                    // chain expects at its first step.
                                    StartCoroutine(AnimateLiquidVolume(src, FILL_CYLINDER_FULL_LEVEL, 0, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                                    if (dst != null)
                                    {
                                        StartCoroutine(AnimateLiquidVolume(dst, FILL_FLASK100_EMPTY_DISCOLOR_LEVEL, FILL_FLASK100_FULL_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                                        emitter.Show();
                                    }
                                    break;
                                }
                            case PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER:
                                {
                                    src.turbulence2 = TURBULENCE2_VALUE;
                                    // Here the cylinder's end level is
                                    // FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL rather than 0, while the
                                    // beaker rises from its current level to
                                    // FILL_BEAKER250_TARGET25_LEVEL.
                                    StartCoroutine(AnimateLiquidVolume(src, FILL_CYLINDER_FULL_LEVEL, FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                                    if (dst != null)
                                    {
                                        StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                                        emitter.Show();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // The release path clears src before dst, the reverse of most cases; both
                        // are plain assignments, so the order has no effect on the result.
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // The standard cylinder pours only into a target whose name contains F.T3.100_4_15ppm
            // and only while it still has liquid (level above 0); any other target or an empty
            // cylinder makes a state-true call do nothing.
            case "C.T3.100_1_STD":
                {
                    if (state)
                    {
                        // The level test keeps a second pour from replaying: the first pour drains
                        // the cylinder to 0, so a repeat fails src.level > 0 and starts neither
                        // animation nor stream.
                        if (target.name.Contains("F.T3.100_4_15ppm") && src.level > 0)
                        {
                            src.turbulence2 = TURBULENCE2_VALUE;
                            StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                            if (dst != null)
                            {
                                // Example of the cross-case chain: F.T1.100_5 filled this cylinder
                                // to FILL_CYLINDER_TARGET15_LEVEL, this pour drains it to 0 and
                                // lifts the 15ppm flask from its current level to
                                // FILL_FLASK100_TARGET15_LEVEL; the ColorReagent case then finds
                                // that flask at TARGET15 and takes it to TARGET35.
                                StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK100_TARGET15_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                            }
                            // Unlike most branches, the emitter object is fetched once and then
                            // tested, but it leads to the same activation, Init and Show sequence.
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            if (emitterObj != null)
                            {
                                emitterObj.SetActive(true);
                                LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                emitter.Init(0.4F, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                                // The stream is tinted with NORMAL_LIQUID_COLOR and false as the
                                // first argument, whereas the colour-reagent cylinder below passes
                                // true with COLOR_REAGENT_ALHPA50.
                                emitter.SetColor(false, NORMAL_LIQUID_COLOR);
                                emitter.Show();
                            }
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // The reagent cylinder pours into any object whose name contains F.T3.100_, as long as
            // it still holds liquid; the receiving flask's tint and its next level both depend on
            // which flask it is and what it already holds.
            case "C.T3.100_2_ColorReagent":
                {
                    if (state)
                    {
                        // The substring test admits every F.T3.100_ flask, including ones that
                        // match none of the four colour names below; such a flask keeps its
                        // current colour but still gets the level step.
                        if (target.name.Contains("F.T3.100_") && src.level > 0)
                        {
                            src.turbulence2 = TURBULENCE2_VALUE;
                            StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                            if (dst != null)
                            {
                                // The tint is chosen from the flask's name: 15ppm gets ALHPA40,
                                // 10ppm ALHPA30, 5ppm ALHPA20 and blank ALHPA15. It is written
                                // before the level coroutine starts.
                                if (target.name.Contains("F.T3.100_4_15ppm"))
                                {
                                    dst.liquidColor1 = COLOR_REAGENT_ALHPA40;
                                }
                                else if (target.name.Contains("F.T3.100_3_10ppm"))
                                {
                                    dst.liquidColor1 = COLOR_REAGENT_ALHPA30;
                                }
                                else if (target.name.Contains("F.T3.100_2_5ppm"))
                                {
                                    dst.liquidColor1 = COLOR_REAGENT_ALHPA20;
                                }
                                else if (target.name.Contains("F.T3.100_1_blank"))
                                {
                                    dst.liquidColor1 = COLOR_REAGENT_ALHPA15;
                                }

                                // An empty flask is matched with <=, so any level at or below
                                // FILL_FLASK100_EMPTY_DISCOLOR_LEVEL counts and the animation then
                                // starts from that constant. The other three steps need exact
                                // equality: a flask at TARGET05 goes to TARGET25, TARGET10 to
                                // TARGET30, TARGET15 to TARGET35. A flask at any other level keeps
                                // its level but has already been re-tinted above.
                                if (dst.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, FILL_FLASK100_EMPTY_DISCOLOR_LEVEL, FILL_FLASK100_TARGET20_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (dst.level == FILL_FLASK100_TARGET05_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK100_TARGET25_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (dst.level == FILL_FLASK100_TARGET10_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK100_TARGET30_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                                else if (dst.level == FILL_FLASK100_TARGET15_LEVEL)
                                {
                                    StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK100_TARGET35_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                }
                            }
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            if (emitterObj != null)
                            {
                                emitterObj.SetActive(true);
                                LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                emitter.Init(0.4F, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                                // The stream uses true with COLOR_REAGENT_ALHPA50, so the falling
                                // reagent is tinted differently from the liquid it lands in.
                                emitter.SetColor(true, COLOR_REAGENT_ALHPA50);
                                emitter.Show();
                            }
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // The nitric acid bottles never touch src: they neither change its level nor set its
            // turbulence. Only the receiving cylinder moves, toward a level picked by m_State.
            case "NitricAcid":
            case "NitricAcid.H1":
            case "NitricAcid.H2":
                {
                    if (state)
                    {
                        // Each of the three steps fills the cylinder from its current level to a
                        // different constant (FULL, TARGET25 or TARGET10) at
                        // DURATION_TIME_MIDDLE_FAST; any other step makes a state-true call do
                        // nothing.
                        switch (m_State)
                        {
                            case PreparationOfAnalysisSample.MOVE_NITRICACID100_TO_MESSZYLINDER:
                                {
                                    if (dst != null)
                                    {
                                        // The cylinder's turbulence2 is not raised here, unlike
                                        // the vessel pours above, so the state-false branch below
                                        // resets a value this case does not set.
                                        StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_FULL_LEVEL, DURATION_TIME_MIDDLE_FAST, true, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE_FAST);
                                        emitter.Show();
                                    }
                                    break;
                                }
                            case PreparationOfAnalysisSample.MOVE_NITRICACID25_TO_MESSZYLINDER:
                                {
                                    if (dst != null)
                                    {
                                        StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET25_LEVEL, DURATION_TIME_MIDDLE_FAST, true, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE_FAST);
                                        emitter.Show();
                                    }
                                    break;
                                }
                            case PreparationOfAnalysisSample.MOVE_NITRICACID10_TO_MESSZYLINDER:
                                {
                                    if (dst != null)
                                    {
                                        StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET10_LEVEL, DURATION_TIME_MIDDLE_FAST, true, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE_FAST);
                                        emitter.Show();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Only dst is reset on release, matching the fact that src is never read
                        // in this case and may be null.
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // The hydrochloric acid bottles follow the nitric acid pattern with a single step:
            // during MOVE_HYDROCHORICACID30_TO_MESSZYLINDER the cylinder goes from its current
            // level to FILL_CYLINDER_TARGET30_LEVEL.
            case "HydrochoricAcid":
            case "HydrochoricAcid.H2":
                {
                    if (state)
                    {
                        switch (m_State)
                        {
                            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER:
                                {
                                    if (dst != null)
                                    {
                                        StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_CYLINDER_TARGET30_LEVEL, DURATION_TIME_MIDDLE_FAST, true, CompleteAnimateLiquidVolume));
                                    }
                                    if (obj.transform.Find("Emitter").gameObject != null)
                                    {
                                        GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                                        emitterObj.SetActive(true);
                                        LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                                        emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE_FAST);
                                        emitter.Show();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // This cylinder empties into one of four beakers; the beaker's next level depends on
            // its size and current level.
            case "C.H1.100_1":
                {
                    if (state)
                    {
                        // An empty or nearly empty cylinder (at or below
                        // FILL_FLASK100_EMPTY_DISCOLOR_LEVEL) returns before anything starts, so a
                        // repeat pour after the first drain shows no stream and moves no level.
                        // ObjectMoving was already cleared at the top.
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        // The source always drains to 0 from its current level at
                        // DURATION_TIME_SLOW, whichever beaker receives it.
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            // Only the four named beakers get a level change; any other target
                            // with a LiquidVolume still receives the stream but keeps its level.
                            switch (target.name)
                            {
                                case "B.T1.250_1":
                                case "B.T1.250_2":
                                    {
                                        // Chain for the 250 beakers: empty → TARGET100, TARGET100
                                        // → TARGET200, TARGET125 → TARGET225. The TARGET125 start
                                        // comes from the C.H1.100_2 case, so pouring this cylinder
                                        // after that one lands on TARGET225.
                                        if (dst.level <= FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET100_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET200_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET125_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }

                                case "B.T1.500_1":
                                case "B.T1.500_2":
                                    {
                                        // The 500 beakers are tinted COLOR_REAGENT_ALHPA15 before
                                        // the level test, so the colour changes even when the
                                        // current level matches none of the three steps.
                                        dst.liquidColor1 = COLOR_REAGENT_ALHPA15;
                                        if (dst.level <= FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET100_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET200_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET125_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // This cylinder fills the same beakers with a complementary chain: empty → TARGET25,
            // TARGET100 → TARGET125, TARGET200 → TARGET225. Example: a 250 beaker raised to
            // TARGET100 by C.H1.100_1 goes to TARGET125 here.
            case "C.H1.100_2":
                {
                    if (state)
                    {
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            switch (target.name)
                            {
                                case "B.T1.250_1":
                                case "B.T1.250_2":
                                    {
                                        if (dst.level <= FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET125_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET200_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                                // Unlike the C.H1.100_1 case, no tint is written to the 500 beaker
                                // here; its colour stays as it was.
                                case "B.T1.500_1":
                                case "B.T1.500_2":
                                    {
                                        if (dst.level <= FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET25_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET125_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET200_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // These two cylinders use the same beaker chains as C.H1.100_1, except that the 500
            // beaker is not tinted, and the source animation starts from FILL_CYLINDER_FULL_LEVEL
            // rather than from src.level.
            case "C.H1.100_3":
            case "C.H1.100_4":
                {
                    if (state)
                    {
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        // The early return above still reads src.level, so a cylinder at or below
                        // FILL_FLASK100_EMPTY_DISCOLOR_LEVEL stops there even though this
                        // animation would not use its current level.
                        StartCoroutine(AnimateLiquidVolume(src, FILL_CYLINDER_FULL_LEVEL, 0, DURATION_TIME_SLOW, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            switch (target.name)
                            {
                                case "B.T1.250_1":
                                case "B.T1.250_2":
                                    {
                                        if (dst.level <= FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET100_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET200_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER250_TARGET125_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER250_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                                case "B.T1.500_1":
                                case "B.T1.500_2":
                                    {
                                        if (dst.level <= FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET100_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET100_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET200_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET125_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET225_LEVEL, DURATION_TIME_SLOW, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_SLOW);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // This beaker empties into a 500 flask; the flask's next level depends on its current
            // one so that the two beakers can be poured in either order.
            case "B.T1.250_1":
                {
                    if (state)
                    {
                        if (src.level <= FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_MIDDLE, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            // Example: pouring this beaker first takes an empty flask (at or below
                            // FILL_FLASK500_ZERO_LEVEL) to TARGET100; pouring B.T1.500_1 next
                            // moves it from TARGET100 to TARGET350. In the other order, B.T1.500_1
                            // gives TARGET225 and this beaker then gives TARGET350. A flask at any
                            // other level is left unanimated.
                            if (dst.level <= FILL_FLASK500_ZERO_LEVEL)
                            {
                                StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK500_TARGET100_LEVEL, DURATION_TIME_MIDDLE, false, CompleteAnimateLiquidVolume));
                            }
                            else if (dst.level == FILL_FLASK500_TARGET225_LEVEL)
                            {
                                StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK500_TARGET350_LEVEL, DURATION_TIME_MIDDLE, false, CompleteAnimateLiquidVolume));
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // The mirror of the B.T1.250_1 case: an empty flask goes to TARGET225 and a flask at
            // TARGET100 goes to TARGET350, with a source at or below
            // FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL returning early.
            case "B.T1.500_1":
                {
                    if (state)
                    {
                        if (src.level <= FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_MIDDLE, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            // The receiving flask is tinted COLOR_REAGENT_ALHPA20 before its level
                            // is tested, so the tint is applied even when neither level branch
                            // matches.
                            dst.liquidColor1 = COLOR_REAGENT_ALHPA20;
                            if (dst.level <= FILL_FLASK500_ZERO_LEVEL)
                            {
                                StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK500_TARGET225_LEVEL, DURATION_TIME_MIDDLE, false, CompleteAnimateLiquidVolume));
                            }
                            else if (dst.level == FILL_FLASK500_TARGET100_LEVEL)
                            {
                                StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK500_TARGET350_LEVEL, DURATION_TIME_MIDDLE, false, CompleteAnimateLiquidVolume));
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_MIDDLE);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                        src.turbulence2 = 0;
                    }
                    break;
                }
            // This cylinder only changes the level of F.T1.1000_1: empty → TARGET30, TARGET30 →
            // TARGET40. With other targets the source still drains and the stream still shows.
            case "C.H2.100_2":
                {
                    if (state)
                    {
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            switch (target.name)
                            {
                                case "F.T1.1000_1":
                                    {
                                        // An empty flask is matched with <= against
                                        // FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL and animated from
                                        // its current level; a flask at TARGET40 or any other
                                        // level gets no destination animation.
                                        if (dst.level <= FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK1000_TARGET30_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_FLASK1000_TARGET30_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK1000_TARGET40_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // Same chain into F.T1.1000_1 as C.H2.100_2, so the two cylinders poured one after the
            // other take the flask from empty to TARGET30 and then to TARGET40.
            case "C.H2.100_3":
                {
                    if (state)
                    {
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            switch (target.name)
                            {
                                case "F.T1.1000_1":
                                    {
                                        if (dst.level <= FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            // Here the empty-flask fill starts from 0 instead of
                                            // from dst.level, so the flask's displayed level snaps
                                            // to 0 before rising.
                                            StartCoroutine(AnimateLiquidVolume(dst, 0, FILL_FLASK1000_TARGET30_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_FLASK1000_TARGET30_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_FLASK1000_TARGET40_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
            // These two cylinders only change the level of B.H2.500_1; the C.H2.100_4 cylinder
            // reaching this case was filled to FILL_CYLINDER_TARGET20_LEVEL by F.H1.500_1.
            case "C.H2.100_1":
            case "C.H2.100_4":
                {
                    if (state)
                    {
                        if (src.level <= FILL_FLASK100_EMPTY_DISCOLOR_LEVEL)
                        {
                            return;
                        }
                        src.turbulence2 = TURBULENCE2_VALUE;
                        StartCoroutine(AnimateLiquidVolume(src, src.level, 0, DURATION_TIME_FAST, true, CompleteAnimateLiquidVolume));
                        if (dst != null)
                        {
                            switch (target.name)
                            {
                                case "B.H2.500_1":
                                    {
                                        // Chain: an empty beaker goes to TARGET80 and a beaker at
                                        // TARGET20 goes to TARGET100. A beaker at TARGET80 matches
                                        // neither branch, so a second pour from this case drains
                                        // the cylinder without raising the beaker.
                                        if (dst.level <= FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET80_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        else if (dst.level == FILL_BEAKER500_TARGET20_LEVEL)
                                        {
                                            StartCoroutine(AnimateLiquidVolume(dst, dst.level, FILL_BEAKER500_TARGET100_LEVEL, DURATION_TIME_FAST, false, CompleteAnimateLiquidVolume));
                                        }
                                        break;
                                    }
                            }
                        }
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject emitterObj = obj.transform.Find("Emitter").gameObject;
                            emitterObj.SetActive(true);
                            LiquidFlow emitter = emitterObj.GetComponent<LiquidFlow>();
                            emitter.Init(0.4f, FILL_BEAKER250_TARGET25_LEVEL, DURATION_TIME_FAST);
                            emitter.Show();
                        }
                    }
                    else
                    {
                        src.turbulence2 = 0;
                        if (dst != null)
                        {
                            dst.turbulence2 = 0;
                        }
                    }
                    break;
                }
        }
    }
}

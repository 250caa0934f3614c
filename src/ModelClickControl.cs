/*
 * Handles pointer clicks only while the active stage is named "Stage Tool". It maps the clicked
 * object's name to a model type string and hands that string to the stage's ModelClickEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ModelClickControl : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        StoryStage stage = GStageDirector.G.ActiveStage;

        // The cast to StageTool further down depends on this name check passing.
        if (stage.name.Equals("Stage Tool"))
        {
            string modelType = null;
            Debug.Log(" ### eventData.pointerPress.name = " + eventData.pointerPress.name);
            // Matching uses pointerPress, the object that received the press, rather than whatever
            // is under the pointer on release.
            switch (eventData.pointerPress.name)
            {
                case "Beaker1000":
                    modelType = "Beaker";
                    break;

                case "Digital_Pipet_body":
                    modelType = "DigitalPipet";
                    break;

                case "Micro_Scale":
                    modelType = "MicroScale";
                    break;

                case "HotPlate":
                    modelType = "HotPlate";
                    break;

                case "FumeHood3":
                    modelType = "FumeHood";
                    break;

                // Names not listed here still reach ModelClickEvent, with a null model type.
                default:
                    modelType = null;
                    break;
            }

            ((StageTool)stage).ModelClickEvent(modelType);
        }
    }
}

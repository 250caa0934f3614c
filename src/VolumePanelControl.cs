/*
 * Steps a number shown in an input field up or down while a button is held, or once per click.
 * OnPointerDown records the press and its direction. Update then reparses the text each frame,
 * applies a step and writes the result back with no decimals. OnPointerUp ends the hold and resets
 * the timer. In one tutorial outline it also tells the spoid substage that the value changed. The
 * press, direction and click flags are static, so all instances share them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VolumePanelControl : MonoBehaviour {
    public InputField Display;

    float fNumber = 1f;

   /// <summary>
   /// Because this flag is static, a press on one panel makes every VolumePanelControl step its own
   /// display in Update.
   /// </summary>
   static bool mouseDown;

    float timeMouseDown;
    static bool Operator;
    static bool isClick;


      void Update()
    {
        if (mouseDown)
        {
            timeMouseDown += Time.deltaTime;
            // float.Parse throws a FormatException when the text is not a number, for example when
            // it is empty.
            fNumber = float.Parse(Display.text);
            Debug.Log("■■■ VolumePanelControl::Update() ■■■ timeMouseDown= " + timeMouseDown);

            if (Operator)//+	
            {
                if (timeMouseDown > 0.15f)
                {
                    // After 0.15 s the step grows with the held time. Each value is rounded by N0
                    // and reparsed, so steps under 0.5 are lost: at 0.3 s, 5 plus 0.3 shows as 5
                    // again.
                    fNumber += 1f * timeMouseDown;

                }
                else if(isClick)
                {
                    fNumber += 1;
                    isClick = false;
                }

            }
            else//-
            {
                if (timeMouseDown > 0.15f)
                {
                    fNumber -= 1f * timeMouseDown;

                }
                else if (isClick)
                {
                    fNumber -= 1;
                    isClick = false;
                }

                // Only the minus path clamps at zero; the plus path has no upper bound.
                if (fNumber < 0)
                {
                    fNumber = 0;
                }
            }
            Display.text = fNumber.ToString("N0");
        }
    }




    /// <summary>
    /// Clicks go through CalculateNumber, which steps in units of 0.0001 and writes the text
    /// without N0 rounding.
    /// </summary>
    public void OnPointerClick(bool check)
    {
        Operator = check;
        CalculateNumber();
    }
    public void OnPointerDown(bool check)
    {
        mouseDown = true;
        isClick = true;
        Operator = check;
    }

    public void OnPointerUp()
    {
        mouseDown = false;
        // Resetting the timer means a later click in CalculateNumber sees zero and steps by
        // 0.0001.
        timeMouseDown = 0;
        // This runs only when the storyteller's outline name matches. The active stage is then
        // cast to StageTutorial, which throws if it is another type, and the spoid component is
        // notified if it exists.
        if(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "Guide03UseSpoid")
        {
            var story_tell = SingleSceneObject<GStageDirector>.G;
            var stage_tutorial = (StageTutorial)story_tell.ActiveStage;
            var scrpt = stage_tutorial.m_UseSpoidScript.GetComponent<SubstageUseSpoid>();
            if (scrpt)
                scrpt.OnSpoidValueUpdate();
        }

    }

    //버튼 한번 누를때 계산해서 더한값 넣어줌.
    public void CalculateNumber()
    {
        fNumber = float.Parse(Display.text);

        if (Operator)//+	
        {
            if (timeMouseDown > 0.15f)
            {
                // For example, held for 0.5 s this adds 0.0001 times 5, which is 0.0005.
                fNumber += 0.0001f * (timeMouseDown * 10);
            }
            else
            {
                fNumber += 0.0001f;
            }

        }
        else//-
        {

            if (timeMouseDown > 0.15f)
            {
                fNumber -= 0.0001f * (timeMouseDown * 10);

            }
            else
            {
                fNumber -= 0.0001f;

            }
            if (fNumber < 0)
            {
                fNumber = 0;
            }
        }

        Display.text = fNumber.ToString();
    }
}

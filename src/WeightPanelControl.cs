/*
 * Does the same hold-to-step input as the volume panel, but in units of 0.0001 with four decimals
 * shown. OnPointerDown starts the hold. Update reparses the field each frame and applies a single
 * or time-scaled step. OnPointerUp ends the hold. The press, direction and click flags are static,
 * so every instance shares them.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeightPanelControl : MonoBehaviour {

    public InputField Display;

    float fNumber = 0.0001f;

    /// <summary>
    /// Because this flag is static, a press on any WeightPanelControl makes all instances step
    /// their own displays.
    /// </summary>
    static bool mouseDown;

    float timeMouseDown;
    static bool Operator;
    static bool isClick;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (mouseDown)
        {
            
            timeMouseDown += Time.deltaTime;
            // The value is read back from the field each frame, so edits typed into it are picked
            // up. Text that is not a number makes float.Parse throw.
            fNumber = float.Parse(Display.text);

            if (Operator)//+	
            {
                // After 0.15 s held, each frame adds 0.0001 times ten times the held time. At 0.5 s that is
                // 0.0005 per frame.
                if (timeMouseDown > 0.15f)
                {
                    fNumber += 0.0001f * (timeMouseDown * 10);
                    
                }
                else if (isClick)
                {
                    fNumber += 0.0001f;
                    isClick = false;
                }
                
            }
            else//-
            {
                if (timeMouseDown > 0.15f)
                {
                    fNumber -= 0.0001f * (timeMouseDown * 10);

                } else if(isClick)
                {
                    fNumber -= 0.0001f;
                    isClick = false;
                }

                // Only decreases are clamped at zero; increases have no upper bound.
                if (fNumber < 0)
                {
                    fNumber = 0;
                }
            }
            // N4 keeps four decimals, so 0.0001 steps survive the text round trip: 0.0001 plus
            // 0.0001 shows as 0.0002.
            Display.text = fNumber.ToString("N4");
        }
    }



    /// <summary>
    /// A click reuses the timer that OnPointerUp reset to zero, so it normally steps by exactly
    /// 0.0001.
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
        timeMouseDown = 0;
    }

    //버튼 한번 누를때 계산해서 더한값 넣어줌.
    public void CalculateNumber()
    {
        fNumber = float.Parse(Display.text);

        if (Operator)//+	
        {
            if (timeMouseDown > 0.15f)
            {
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

        // The result is written with the default float format rather than N4, so the digits can
        // differ from what Update shows.
        Display.text = fNumber.ToString();
    }

}

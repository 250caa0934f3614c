/*
 * Shows a percentage value as rounded whole-number text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressUpdater : MonoBehaviour {
    public Text text;

    public void UpdatePercent(float value) {
        if (value < 0f)
            value = 0f;
        if (value > 100f)
            value = 100f;

        // The "#" format rounds to an integer: 42.6 gives "43%". A value below 0.5, such as 0.4,
        // produces no digits and leaves just "%".
        text.text = string.Format("{0:#}%", value); ;

        if (text.text == "%")
            text.text = "0%";
    }
}

/*
 * Shows the active content story's course summary title in a Text, either TargetText or, if that
 * is unset, this object's own Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatalogTitleSetter : MonoBehaviour {
    public Text TargetText;

    // Use this for initialization
    void Start () {
        if(TargetText == false) {
            TargetText = GetComponent<Text>();
        }
        if(TargetText == false) {
            return;
        }
        if(PelraRixManager.G.ActiveContentStory == null) {
            return;
        }
        TargetText.text = PelraRixManager.G.ActiveContentStory.CourseSummaryTitle;
    }
	
}

/*
 * Defines a story stage whose lifecycle hooks only log their own name and, when a done callback is
 * given, invoke it at once. It also holds fixed lists of part names in the string-array form that
 * disableProps takes. FindPropsCustom returns null, so no custom prop lookup happens here.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageSpectroscopicAnalysis : StoryStage
{
    [SerializeField]
    protected StageProps[] m_CustomProps;

    string[] SplashGuard = { "OP PANEL" };
    string[] ElectricalBox = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY" };
    /// <summary>
    /// From this list on, each list repeats the one before and adds one more name. ATC, for
    /// example, is the ElectricalBox list plus "ELECTRIC BOX", and BED ends with "COLUMN_COVER".
    /// </summary>
    string[] ATC = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX" };
    string[] TABLE = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX", "ATC" };
    string[] SADDLE = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX", "ATC", "TABLE" };
    string[] HEAD = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX", "ATC", "TABLE", "SADDLE" };
    string[] COLUMN = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX", "ATC", "TABLE", "SADDLE", "HEAD" };
    string[] BED = { "OP PANEL", "SPLASH GUARD", "BASE COVER", "AUXILARY", "ELECTRIC BOX", "ATC", "TABLE", "SADDLE", "HEAD", "COLUMN_COVER" };

    protected override void Activated()
    {
        Debug.Log(this.GetType().Name + " Activated");
    }

    protected override void Deactivated()
    {
        Debug.Log(this.GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(this.GetType().Name + " StoryboardChanged");
    }

    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(this.GetType().Name + " InitializeStage");

        if (done != null)
            done.Invoke();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        if (done != null)
            done.Invoke();
    }

    /// <summary>
    /// Hides one prop per name: the inner loop breaks at the first m_Props entry whose PropsName
    /// matches, and names with no match change nothing.
    /// </summary>
    void disableProps(string[] props)
    {
        foreach (var name in props)
        {
            foreach (StageProps prop in m_Props)
                if (prop.PropsName == name)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " StopStage");

        if (done != null)
            done.Invoke();
    }

    /// <summary>
    /// Always returns null, whatever name is asked for.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null; ;
    }
}

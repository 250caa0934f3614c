// The scene table's theory panels part: the panels, tool models and model cameras of the UV-VIS
// basics' panel flow (UVBasicsFlowControl, placed by AddUVBasicsFlow), and the plus and minus
// buttons of the panels that step a typed value (VolumePanelControl, WeightPanelControl).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class SceneTable
{
    // The flow's tool models, by the names FindToolModel knows, with the focus pose the flow moves
    // each to (UVBasicsFlowControl.InitModel). A model rests at local zero and scale one on its own
    // stand, as ToolModelControl.InitModel puts it back, and its centre target beside it holds the
    // same focus pose, so both movers bring it to one point, the same for every tool.
    static readonly (string name, Vector3 focus)[] kFlowTools =
    {
        ("BeakerModel", new Vector3(-0.022f, -0.7600f, -0.4070f)),
        ("DigitalPipetModel", new Vector3(-0.0035f, -0.7395f, 0.4137f)),
        ("MicroScaleModel", new Vector3(-0.0028f, -0.0001f, -0.4041f)),
        ("HotplateModel", new Vector3(-0.0028f, 0.0030f, 0.4140f)),
        ("FumeHoodModel", new Vector3(-0.0115f, 0.7604600f, 0.0105f)),
    };

    // The instrument and its principle model; the tool models, each with its label, which is hidden
    // while the model is in focus; and the two model cameras.
    static void AddFlowModels(UVBasicsFlowControl flow)
    {
        flow.m_UVModelObj = BasicsObject(flow.transform, "UVModel");
        flow.m_UVModelObj.AddComponent<MeshCollider>();
        var check = flow.m_UVModelObj.AddComponent<InstrumentObjectMouseOverCheck>();
        flow.m_UVPrincipleModelObj = BasicsObject(flow.transform, "UVPrincipleModel");
        // The instrument's camera turns while the instrument is pressed; the tools' camera turns
        // once a tool is in focus (ToolModelControl switches its controller).
        flow.m_UVCamera = ModelCamera(flow.transform, "UVModelCamera", check);
        flow.m_ToolCamera = ModelCamera(flow.transform, "ToolModelCamera", null);
        flow.m_ToolCamera.GetComponent<ToolModelCameraController>().enabled = false;

        flow.m_ToolModelsObj = BasicsObject(flow.transform, "ToolModelsObj");
        foreach (var (name, focus) in kFlowTools)
        {
            var stand = BasicsObject(flow.m_ToolModelsObj.transform, name + "Stand");
            stand.transform.localPosition = -focus;
            var model = BasicsObject(stand.transform, name);
            model.AddComponent<MoveScaleEffect>();
            var control = model.AddComponent<ToolModelControl>();
            control.m_CameraObj = flow.m_ToolCamera;
            control.m_CenterObj = BasicsObject(stand.transform, name + "Center");
            control.m_CenterObj.transform.localPosition = focus;
            control.m_CenterObj.transform.localScale = Vector3.one * 1.5f;
            control.m_HideObj = new[] { BasicsObject(stand.transform, name + "Label") };
            Set(flow, "m_" + name + "Obj", model);
        }
    }

    // A model camera: the pivot that the flow and the panels turn back to zero and that its
    // controller turns with the mouse, easing as a turned model does; the camera looks on from in
    // front.
    static GameObject ModelCamera(Transform parent, string name, InstrumentObjectMouseOverCheck check)
    {
        var pivot = BasicsObject(parent, name);
        var controller = pivot.AddComponent<ToolModelCameraController>();
        controller.m_MouseOverCheck = check;
        Set(controller, "_lerpRate", 0.15f);
        Add<Camera>("Camera", pivot.transform).transform.localPosition = new Vector3(0f, 0f, -3f);
        return pivot;
    }

    // The flow's panels, the first one shown: the instrument's three (each turns its camera back
    // when shown), the tool section holding a panel for each tool (each moves the tool models when
    // shown), and the last two.
    static void AddFlowPanels(UVBasicsFlowControl flow)
    {
        var synopsis = Add<SynopsisPanelControl>("SynopsisPanelObj", flow.transform);
        synopsis.m_UVModelCameraObj = flow.m_UVCamera;
        synopsis.m_StageTitle = Add<Text>("StageTitle", synopsis.transform);
        flow.m_SynopsisPanelObj = synopsis.gameObject;
        var principle = HiddenPanel<PrinciplePanelControl>(flow.transform, "PrinciplePanelObj");
        principle.m_UVModelCameraObj = flow.m_UVCamera;
        flow.m_PrinciplePanelObj = principle.gameObject;
        var element = HiddenPanel<ElementPanelControl>(flow.transform, "ElementPanelObj");
        element.m_UVModelCameraObj = flow.m_UVCamera;
        flow.m_ElementPanelObj = element.gameObject;

        flow.m_ToolPanelObj = HiddenPanel(flow.transform, "ToolPanelObj");
        var section = flow.m_ToolPanelObj.transform;
        flow.m_BeakerPanelObj = ToolPanel(flow, HiddenPanel<BeakerPanelControl>(section, "BeakerPanelObj"));
        flow.m_DigitalPipetPanelObj = ToolPanel(flow, HiddenPanel<DigitalPipetPanelControl>(section, "DigitalPipetPanelObj"));
        flow.m_MicroScalePanelObj = ToolPanel(flow, HiddenPanel<MicroScalePanelControl>(section, "MicroScalePanelObj"));
        flow.m_HotPlatePanelObj = ToolPanel(flow, HiddenPanel<HotplatePanelControl>(section, "HotPlatePanelObj"));
        flow.m_FumeHoodPanelObj = ToolPanel(flow, HiddenPanel<FumeHoodPanelControl>(section, "FumeHoodPanelObj"));

        flow.m_BeerPanelObj = HiddenPanel(flow.transform, "BeerPanelObj");
        flow.m_CurvePanelObj = HiddenPanel(flow.transform, "CurvePanelObj");
    }

    // A panel as the scene saves it, hidden, with its control if it has one.
    static GameObject HiddenPanel(Transform parent, string name)
    {
        var panel = BasicsObject(parent, name);
        panel.SetActive(false);
        return panel;
    }

    static T HiddenPanel<T>(Transform parent, string name) where T : Component
    {
        return HiddenPanel(parent, name).AddComponent<T>();
    }

    // A tool panel's control gets the tool models it names (m_BeakerModelObj ... m_FumeHoodModelObj).
    static GameObject ToolPanel(UVBasicsFlowControl flow, MonoBehaviour control)
    {
        foreach (var (name, _) in kFlowTools)
            TrySet(control, "m_" + name + "Obj", typeof(UVBasicsFlowControl).GetField("m_" + name + "Obj").GetValue(flow));
        return control.gameObject;
    }

    // A panel's plus and minus buttons: pressing one starts stepping the panel's value up or down
    // (OnPointerDown(true) or (false)), letting it go stops (OnPointerUp), as their event triggers
    // call the panel.
    static void AddStepButtons(Transform panel, string name, UnityAction<bool> down, UnityAction up)
    {
        foreach (bool plus in new[] { true, false })
        {
            var button = Add<EventTrigger>(name + (plus ? "Plus" : "Minus"), panel);
            button.gameObject.AddComponent<Image>();
            var press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
            Host.AddPersistentListener(press.callback, _ => down(plus));
            var release = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
            Host.AddPersistentListener(release.callback, _ => up());
            button.triggers.Add(press);
            button.triggers.Add(release);
        }
    }
}

// Stand-in for HighlightingSystem.HighlighterInteraction: on the camera, a click on an object with
// a Highlighter switches its constant glow on or off; TriggerAllOff switches off every glow so
// switched on.
using System.Collections.Generic;
using UnityEngine;

namespace HighlightingSystem
{
    public class HighlighterInteraction : MonoBehaviour
    {
        static readonly List<Highlighter> s_Triggered = new List<Highlighter>();

        public static void TriggerAllOff()
        {
            foreach (Highlighter h in s_Triggered)
            {
                if (h != null)
                {
                    h.constant = false;
                }
            }
            s_Triggered.Clear();
        }

        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }
            Camera cam = GetComponent<Camera>();
            RaycastHit hit;
            if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
            {
                return;
            }
            Highlighter h = hit.collider.GetComponentInParent<Highlighter>();
            if (h == null)
            {
                return;
            }
            h.constant = !h.constant;
            if (h.constant)
            {
                if (!s_Triggered.Contains(h))
                {
                    s_Triggered.Add(h);
                }
            }
            else
            {
                s_Triggered.Remove(h);
            }
        }
    }
}

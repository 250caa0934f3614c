// Stand-in for UnityEngine.UI.GraphicRaycaster: while it is disabled, the UI under it gets no clicks (see Host.Click).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}

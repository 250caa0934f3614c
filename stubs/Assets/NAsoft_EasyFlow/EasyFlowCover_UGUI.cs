// Stand-in for the cover of NAsoft_EasyFlow's UI cover flow: one card of an EasyFlow_UGUI row.
// A click on it moves the row to it when its click mode includes moving.
using UnityEngine;
using UnityEngine.EventSystems;

namespace NAsoft_EasyFlow
{
    public class EasyFlowCover_UGUI : MonoBehaviour, IPointerClickHandler
    {
        public EasyFlow_UGUI flow;
        public CLICK_MODE clickMode = CLICK_MODE.None;

        public void SetClickMode(EasyFlow_UGUI owner, CLICK_MODE mode)
        {
            flow = owner;
            clickMode = mode;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (flow == null)
            {
                return;
            }
            switch (clickMode)
            {
                case CLICK_MODE.MoveTo:
                case CLICK_MODE.MoveToAndClickCenter:
                case CLICK_MODE.MoveToAndClickAll:
                    int index = flow.coverList.IndexOf(this);
                    if (index >= 0)
                    {
                        flow.MoveTo(index);
                    }
                    break;
            }
        }
    }
}

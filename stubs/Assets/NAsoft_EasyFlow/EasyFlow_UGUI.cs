// Stand-in for NAsoft_EasyFlow.EasyFlow_UGUI: a UI cover flow. It keeps its covers in coverList,
// the focused one in currentIndex, and scrolls the row of covers toward it frame by frame, the
// focused cover in the middle and full size, the others to either side and smaller.
using System.Collections.Generic;
using UnityEngine;

namespace NAsoft_EasyFlow
{
    public class EasyFlow_UGUI : MonoBehaviour
    {
        public List<EasyFlowCover_UGUI> coverList = new List<EasyFlowCover_UGUI>();
        public int currentIndex;

        /// <summary>Distance between neighbouring covers, in the parent's units.</summary>
        public float coverSpacing = 300f;
        /// <summary>Scale lost per cover of distance from the middle, down to minScale.</summary>
        public float scaleFalloff = 0.2f;
        public float minScale = 0.4f;
        /// <summary>Seconds the row takes to scroll by one cover.</summary>
        public float moveTime = 0.2f;

        /// <summary>Scroll position of the row, in covers; eases toward currentIndex.</summary>
        float m_Position;

        /// <summary>Adds or removes covers at the end of the row until there are count.</summary>
        public void ChangeCoverCount(int count)
        {
            while (coverList.Count > count)
            {
                EasyFlowCover_UGUI last = coverList[coverList.Count - 1];
                coverList.RemoveAt(coverList.Count - 1);
                if (last != null)
                {
                    Destroy(last.gameObject);
                }
            }
            while (coverList.Count < count)
            {
                GameObject go = new GameObject("Cover" + coverList.Count);
                go.transform.SetParent(transform, false);
                go.AddComponent<UnityEngine.UI.RawImage>();
                coverList.Add(go.AddComponent<EasyFlowCover_UGUI>());
            }
            currentIndex = ClampIndex(currentIndex);
            m_Position = Mathf.Clamp(m_Position, 0f, Mathf.Max(0, coverList.Count - 1));
        }

        /// <summary>Places every cover for the current scroll position.</summary>
        public void UpdateCover()
        {
            for (int i = 0; i < coverList.Count; i++)
            {
                if (coverList[i] == null)
                {
                    continue;
                }
                float offset = i - m_Position;
                float scale = Mathf.Max(minScale, 1f - Mathf.Abs(offset) * scaleFalloff);
                Transform t = coverList[i].transform;
                t.localPosition = new Vector3(offset * coverSpacing, 0f, 0f);
                t.localScale = new Vector3(scale, scale, scale);
            }
        }

        public void MoveNext(int steps)
        {
            MoveTo(currentIndex + steps);
        }

        public void MovePrev(int steps)
        {
            MoveTo(currentIndex - steps);
        }

        public void MoveToFirst()
        {
            MoveTo(0);
        }

        /// <summary>Focuses the cover at index, kept within the row; the row then scrolls to it.</summary>
        public void MoveTo(int index)
        {
            currentIndex = ClampIndex(index);
        }

        int ClampIndex(int index)
        {
            return Mathf.Clamp(index, 0, Mathf.Max(0, coverList.Count - 1));
        }

        void Update()
        {
            float step = moveTime > 0f ? Time.deltaTime / moveTime : float.MaxValue;
            float target = currentIndex;
            if (m_Position != target)
            {
                m_Position = Mathf.MoveTowards(m_Position, target, step);
                UpdateCover();
            }
        }
    }
}

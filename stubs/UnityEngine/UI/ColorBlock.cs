// Stand-in for UnityEngine.UI.ColorBlock: the tint a Selectable shows in its normal state.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255)
                };
            }
        }
    }
}

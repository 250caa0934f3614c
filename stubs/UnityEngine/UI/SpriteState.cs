// Stand-in for UnityEngine.UI.SpriteState: the sprites a Selectable shows in its states.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct SpriteState
    {
        public Sprite pressedSprite;
    }
}

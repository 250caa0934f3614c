/*
 * Anti-aliasing choices: follow the quality settings, disable it, or use a fixed MSAA sample
 * count.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace HighlightingSystem
{
    public enum AntiAliasing
    {
        QualitySettings,
        Disabled,
        MSAA2x,
        MSAA4x,
        MSAA8x
    }
}

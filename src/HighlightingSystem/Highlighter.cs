using UnityEngine;
using UnityEngine.Rendering;

namespace HighlightingSystem
{
    /// <summary>
    /// Diagonal is 0, so an unset field uses the fastest mode.
    /// </summary>
    public enum BlurDirections
    {/// <summary>

        /// Diagonal taps - x.
        /// Fastest, but least precise.
        /// </summary>
        Diagonal,
        /// <summary>

        /// Straight taps - +.
        /// Medium speed and precision.
        /// </summary>
        Straight,
        /// <summary>

        /// All pixels - +, x.
        /// Slowest, but most precise.
        /// </summary>
        All
    }

    /// <summary>
    /// Linear is 0. Every curve comes in In, Out, InOut order.
    /// </summary>
    public enum Easing
    {
        Linear,
        QuadIn, QuadOut, QuadInOut,
        CubicIn, CubicOut, CubicInOut,
        SineIn, SineOut, SineInOut
    }
}

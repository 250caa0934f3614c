/*
 * Highlighter modes; Disabled is -1, so Default has value zero.
 */
using UnityEngine;

namespace HighlightingSystem {
	public enum HighlighterMode {
        Disabled = -1,
		Default,
        Overlay,
        Occluder
	}
}

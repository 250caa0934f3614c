/*
 * Renderer filter modes and loop modes for the highlighting system.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace HighlightingSystem
{
    public enum RendererFilterMode {
		None,
		Include,
		Exclude
	}

	public enum LoopMode {
		Once,
		Loop,
		PingPong,
		ClampForever
	}
}

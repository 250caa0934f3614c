/*
 * Flask topologies and detail levels, with explicit numeric values that are not consecutive, such
 * as 0, 10, 20.
 */
using UnityEngine;

namespace LiquidVolumeFX {
	public enum TOPOLOGY {
		Sphere = 0, Cylinder = 1, Cube = 2, Irregular = 10
	}
	public enum DETAIL {
		Simple = 0, Default = 10, DefaultNoFlask = 11, BumpTexture = 20, Reflections = 30, Smoke = 40, Multiple = 50
	}
}

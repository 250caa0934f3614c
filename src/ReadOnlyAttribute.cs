using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public class ReadOnlyAttribute : PropertyAttribute {
    public readonly bool runtimeOnly;

    public ReadOnlyAttribute(bool runtimeOnly = false) {
        this.runtimeOnly = runtimeOnly;
    }
}

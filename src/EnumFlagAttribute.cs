/*
 * A property attribute that carries no data and only marks a serialized field.
 */
using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{

    public EnumFlagAttribute()
    {

    }
}

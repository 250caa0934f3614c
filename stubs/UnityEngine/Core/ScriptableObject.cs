// Stand-in for UnityEngine.ScriptableObject: a data asset object.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}

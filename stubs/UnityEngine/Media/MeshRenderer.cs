// Stand-in for UnityEngine.MeshRenderer: draws the mesh of the object's MeshFilter (state only).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}

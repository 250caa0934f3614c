// Stand-in for UnityEngine.PostProcessing (post-processing stack v1): scripts import the namespace and
// call nothing in it; its camera component is kept as a component that does nothing.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }
}

// Stand-in for UnityEngine.Texture: the base of image assets, with a size and no pixels on a GPU.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }

        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}

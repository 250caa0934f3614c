// Stand-in for UnityEngine.Sprite: an image region of a texture (placeholders have a blank texture).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
            texture = new Texture2D();
            rect = new Rect(0f, 0f, texture.width, texture.height);
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
    }
}

// Stand-in for UnityEngine.Texture2D: an image whose pixels are kept in memory (placeholders are blank 2x2).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_Pixels.Length)
                throw new System.ArgumentException("Texture2D.SetPixels: array size does not match the texture");
            colors.CopyTo(m_Pixels, 0);
        }

        // Uploads to the GPU in Unity; the pixels are already where they are read from here.
        public void Apply() { }
    }
}

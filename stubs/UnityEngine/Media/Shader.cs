// Stand-in for UnityEngine.Shader: a shader known by its name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

        public Shader() { }

        // Any name is found, once per name, as a shader that draws nothing.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Found.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader { name = name };
                s_Found[name] = shader;
            }
            return shader;
        }
    }
}

/*
 * Holds two groups of helpers. Extension methods get or add a component and destroy all children
 * of an object. ChangeRenderMode sets a Standard-shader material to one of four blend modes by
 * setting its _Mode, blend factors, depth write, alpha keywords and render queue. The model faders
 * call it before changing a material's alpha.
 */
using UnityEngine;

public static class MethodExtensionForMonoBehaviourTransform
{
    /// <summary>
    /// Gets or add a component. Usage example:
    /// BoxCollider boxCollider = transform.GetOrAddComponent<BoxCollider>();
    /// </summary>
    public static T GetOrAddComponent<T>(this Component child) where T : Component
    {
        // The existing component is returned when there is one; AddComponent runs only if none is
        // found.
        T result = child.GetComponent<T>();
        if (result == null)
            result = child.gameObject.AddComponent<T>();
        return result;
    }
    
    /// <summary>
    /// 자식 오브젝트를 모두 제거한다
    /// </summary>
    public static int RemoveAllChild(this Component child)
    {
        int cnt = 0;
        while (child.transform.childCount != 0)
        {
            cnt++;
            MonoBehaviour.DestroyImmediate(child.transform.GetChild(0).gameObject);
        }
        return cnt;
    }
}

public static class StandardShaderUtils
{
	public enum BlendMode
	{
		Opaque,		// 불투명한경우
		Cutout,		// 알파제외
		Fade,		// 반투명
		Transparent	// 완전 투명
	}
	
	//	 쉐이더 모드 변경
	public static void ChangeRenderMode(Material standardShaderMaterial, BlendMode blendMode)
	{
		switch (blendMode)
		{
		case BlendMode.Opaque:
			standardShaderMaterial.SetFloat("_Mode", 0); //쉐이더 모드 변경 
			standardShaderMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
			standardShaderMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
			standardShaderMaterial.SetInt("_ZWrite", 1);
			standardShaderMaterial.DisableKeyword("_ALPHATEST_ON");
			standardShaderMaterial.DisableKeyword("_ALPHABLEND_ON");
			standardShaderMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			// A queue of -1 makes the material use its shader's default queue.
			standardShaderMaterial.renderQueue = -1;
			break;
		case BlendMode.Cutout:
			standardShaderMaterial.SetFloat("_Mode", 1);
			standardShaderMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
			standardShaderMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
			standardShaderMaterial.SetInt("_ZWrite", 1);
			standardShaderMaterial.EnableKeyword("_ALPHATEST_ON");
			standardShaderMaterial.DisableKeyword("_ALPHABLEND_ON");
			standardShaderMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			// 2450 is Unity's AlphaTest queue, drawn after opaque geometry.
			standardShaderMaterial.renderQueue = 2450;
			break;
		// Fade blends the whole colour by alpha with SrcAlpha and OneMinusSrcAlpha, so an alpha of
		// 0 makes the surface invisible.
		case BlendMode.Fade:
			standardShaderMaterial.SetFloat("_Mode", 2);
			standardShaderMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			standardShaderMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);								
			standardShaderMaterial.SetInt("_ZWrite", 0);
			standardShaderMaterial.DisableKeyword("_ALPHATEST_ON");
			standardShaderMaterial.EnableKeyword("_ALPHABLEND_ON");
			standardShaderMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			// 3000 is Unity's Transparent queue; depth writes are off, so these surfaces draw
			// after opaque and cutout ones.
			standardShaderMaterial.renderQueue = 3000;
			break;
		// Transparent uses premultiplied blending with One and OneMinusSrcAlpha, so lowering alpha
		// fades the diffuse colour while specular highlights and reflections stay visible.
		case BlendMode.Transparent:
			standardShaderMaterial.SetFloat("_Mode", 3);
			standardShaderMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
			standardShaderMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			standardShaderMaterial.SetInt("_ZWrite", 0);
			standardShaderMaterial.DisableKeyword("_ALPHATEST_ON");
			standardShaderMaterial.DisableKeyword("_ALPHABLEND_ON");
			standardShaderMaterial.EnableKeyword("_ALPHAPREMULTIPLY_ON");
			standardShaderMaterial.renderQueue = 3000;
			break;
		}
	}	
}

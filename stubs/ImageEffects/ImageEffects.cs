// Stand-in for the helper of Unity's legacy Standard Assets image effects (ImageEffects.cs):
// RenderDistortion gives a distortion material its angle, centre and radius and blits through it,
// as the helper does; nothing is drawn, and the frame is never upside down here.
using UnityEngine;

public class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        material.SetFloat("_Angle", angle * Mathf.PI / 180);
        Graphics.Blit(source, destination, material);
    }
}

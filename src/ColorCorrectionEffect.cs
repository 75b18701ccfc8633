/*
 * Image effect that binds textureRamp to the inherited material as _RampTex and blits each frame
 * through it.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase
{
    public Texture textureRamp;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        this.material.SetTexture("_RampTex", this.textureRamp);
        Graphics.Blit(source, destination, this.material);
    }
}

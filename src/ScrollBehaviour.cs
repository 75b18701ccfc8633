/*
 * Scrolls a texture on one of the renderer's materials by adding rate times frame time to its
 * offset every frame.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour {

	// Which material to scroll
	public int materialIndex;
	public Vector2 uvAnimationRate = new Vector2 (1.0f, 0.0f);
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;

	void LateUpdate() 
	{
		// The offset keeps growing while the renderer is disabled, so the texture reappears where
		// it would have scrolled to.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		if ( GetComponent<Renderer>().enabled )
		{
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset (textureName, uvOffset);
		}
	}
}

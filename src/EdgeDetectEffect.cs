/*
 * Runs every rendered frame through the material's shader and passes it the threshold squared, so
 * 0.2 becomes 0.04.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Edge Detection")]
public class EdgeDetectEffect : ImageEffectBase {

	// Public variables
	public float threshold = 0.2f;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_Treshold", threshold * threshold);
	    Graphics.Blit(source, destination, material);
	}
	
}

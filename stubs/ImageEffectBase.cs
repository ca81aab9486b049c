// Stands in for the engine's standard-assets base class of image effects: only its material.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	Material effectMaterial;

	public Material material {
		get {
			if(effectMaterial == null) effectMaterial = new Material();
			return effectMaterial;
		}
	}
}

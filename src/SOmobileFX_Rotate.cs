/*
 * Rotates the object by rotation degrees per second around its local axes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SOmobileFX_Rotate : SOmobileFX_Abstract {
	public Vector3 rotation;    
	void Update() {
		singleTransform.Rotate(rotation * Time.deltaTime);
	}
}

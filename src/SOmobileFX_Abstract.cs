/*
 * Base for the small effect scripts: caches this object's transform and renderer once in Awake so
 * subclasses can use them every frame without looking them up again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SOmobileFX_Abstract : MonoBehaviour {
	private Transform _singleTransform;
	public Transform singleTransform {
		get {
			return _singleTransform;
		}
		protected set {
			_singleTransform = value;
		}
	}

	private Renderer _singleRenderer;
	public Renderer singleRenderer {
		get {
			return _singleRenderer;
		}
		protected set {
			_singleRenderer = value;
		}
	}

	public virtual void Awake() {
		singleTransform = transform;
		singleRenderer = GetComponent<Renderer>();
	}
}

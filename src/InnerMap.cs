/*
 * Gives minimap code the image's cached RectTransform and a radius taken from its size.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class InnerMap : MonoBehaviour {
	private RectTransform _innerMapRect;

	public RectTransform InnerMapRect {
		get {
			if (!_innerMapRect) {
				_innerMapRect = GetComponent<RectTransform>();
			}
			return _innerMapRect;
		}
	}

	public float getMapRadius()
	{
		Vector3[] rectSize = new Vector3[4];
		InnerMapRect.GetLocalCorners(rectSize);

		float radius;
		// Uses half of the shorter side: with a centered pivot, corner 0 is (-w/2, -h/2), so a 200
		// by 100 rect gives 50.
		if(UnityEngine.Mathf.Abs(rectSize[0].x) < Mathf.Abs(rectSize[0].y)) {
			radius = Mathf.Abs(rectSize[0].x);
		} else {
			radius = Mathf.Abs(rectSize[0].y);
		}

		return radius;
	}
}

/*
 * Carried basket whose water mesh can be hidden or switched to a red material through CustomHash
 * messages.
 */
using UnityEngine;

public class CarriedBasketWithWater : CarriedItem {
	public MeshRenderer water;
	public Material redWater;

	public void SetRedWater(CustomHash hash){
		water.material = redWater;
	}
	public void SetEmpty(CustomHash hash){
		bool empty = true;
		// A null hash counts as empty and hides the water; a hash without the key shows it.
		if(hash != null)
			empty= hash.Get ("empty", false);
		water.gameObject.SetActive (!empty);
	}
}

/*
 * Exposes SetMaterialRecursive, which takes a Scenery value and performs no action.
 */
using UnityEngine;

public class MaterialScript : MonoBehaviour {

	public void SetMaterialRecursive(Scenery scenery)
    {
    }

}

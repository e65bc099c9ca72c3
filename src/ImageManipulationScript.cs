/*
 * Runs in edit mode as well, and every frame sets the RectTransform scale's x and y to mDeltaScale
 * times mMultiplier.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ImageManipulationScript : MonoBehaviour {



	[Range(0, 1)]
	public float mDeltaScale;

	public float mMultiplier;

	private void Start () {

    }

    private void Update()
    {
        this.GetComponent<RectTransform>().localScale = new Vector2(mDeltaScale * mMultiplier, (mDeltaScale * mMultiplier));
    }
}

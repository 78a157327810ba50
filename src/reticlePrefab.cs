using System;
using UnityEngine;

[Serializable]
public class reticlePrefab : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
		// The reticle starts hidden unless logics.actionState is 5.
		if (logics.actionState != 5) {
			renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// See logics.updateReticle and logics.showReticle.
		if (logics.updateReticle == 1) {
			// A showReticle value other than 0 or 1 leaves the renderer as it is, but the flag
			// below is still cleared.
			if (logics.showReticle == 1) {// If so, enable renderer.
				renderer.enabled = true;
			} else if (logics.showReticle == 0) {// If not, turn off renderer.
				renderer.enabled = false;
			}
			logics.updateReticle = 0;// And switch off flag to avoid constant rer-rendering.
		}
		// Stop the milDots from growing!
		if (ShootingHud.FocalTypeFlag == 1) {
			// Any FocalTypeFlag other than 1 or 2 leaves the current scale in place.
			transform.localScale = new Vector3(1, 1, 1);
		} else if (ShootingHud.FocalTypeFlag == 2) {
			transform.localScale = new Vector3(logics.milDotScale, logics.milDotScale, logics.milDotScale);
		}
	}
}

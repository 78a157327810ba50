/*
 * Swaps the scope reticle on request. Other code sets the static reticleState and raises
 * switchReticle, and the next Update destroys the current reticle and instantiates the matching
 * prefab under reticleParent.
 */
using System;
using UnityEngine;

[Serializable]
public class reticles : MonoBehaviour
{
	[NonSerialized]
	public static int switchReticle = 1;
	[NonSerialized]
	public static int reticleState = 0;
	public GameObject reticleParent;
	public GameObject reticle;
	public GameObject gNr4StdObj;
	public GameObject mildotStdObjFFP;
	public GameObject mildotStdObjSFP;
	public GameObject rapidZ6;
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// switchReticle starts at 1, so the first frame builds the reticle for the default state
		// 0. Clearing the flag afterwards makes each request a single rebuild.
		if (switchReticle == 1) {
			UnityEngine.Object.Destroy (reticle);
			if (reticleState == 0) {
				reticle = (GameObject)UnityEngine.Object.Instantiate (gNr4StdObj, reticleParent.transform.position, reticleParent.transform.rotation);
			}
			if (reticleState == 2) {
				reticle = (GameObject)UnityEngine.Object.Instantiate (mildotStdObjSFP, reticleParent.transform.position, reticleParent.transform.rotation);
			}
			if (reticleState == 1) {
				reticle = (GameObject)UnityEngine.Object.Instantiate (mildotStdObjFFP, reticleParent.transform.position, reticleParent.transform.rotation);
			}
			if (reticleState == 3) {
				reticle = (GameObject)UnityEngine.Object.Instantiate (rapidZ6, reticleParent.transform.position, reticleParent.transform.rotation);
			}
			// Parenting keeps the new reticle following reticleParent as it moves.
			reticle.transform.parent = reticleParent.transform;
			switchReticle = 0;
		}
	}
}

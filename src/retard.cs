using System;
using UnityEngine;

[Serializable]
public class retard : MonoBehaviour
{
	public GameObject chamberPos;
	public GameObject chamber;
	public GameObject bulletObj;
	[NonSerialized]
	public static float bulletTimer;
	public Vector3 rayPos1;
	public Vector3 rayPos2;
	public Vector3 rayPos3;
	public Vector3 rayDir;
	public float rayDist;
	public Vector3 rayDirInit;
	public Vector3 rayposInit;
	[NonSerialized]
	public static int shootFlag;
	[NonSerialized]
	public static int bulletToChamberFlag;
	[NonSerialized]
	public static float myVelocity;
	public float retardedVelocity;
	[NonSerialized]
	public static float myBCoef = 0.45f;
	public float bulletTransFwd;
	public float bulletTransDown;
	public float windDrift;
	public float gravity = -9.80665f;
	public float yardToFeet = 0.333333f;
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	/// <summary>
	/// Returns drag deceleration as A * V^M / DragCoefficient. A and M come from the velocity band
	/// that V falls in. Only drag functions 1, 2, 5, 6, 7 and 8 have tables. Any other index
	/// returns -1.
	/// </summary>
	public static double ComputeDragRetardation(int DragFunction, double DragCoefficient, double Velocity)
	{
		// -1 marks "no result": callers get -1 when no band matched.
		double result = -1;
		double A = -1;
		double M = -1;
		double V = Velocity;
		// V is the Velocity variable.
		// Bands are tested from the highest speed down, so each branch covers the range from the
		// next lower bound up to its own bound.
		if (DragFunction == 1) {
			if (V > 4230) {
				A = 0.00014774041f;
				M = 1.9565f;
			} else if (V > 3680) {
				A = 0.00019203393f;
				M = 1.925f;
			} else if (V > 3450) {
				A = 0.0002894751f;
				M = 1.875f;
			} else if (V > 3295) {
				A = 0.0004349905f;
				M = 1.825f;
			} else if (V > 3130) {
				A = 0.00065204216f;
				M = 1.775f;
			} else if (V > 2960) {
				A = 0.00097480736f;
				M = 1.725f;
			} else if (V > 2830) {
				A = 0.0014537215f;
				M = 1.675f;
			} else if (V > 2680) {
				A = 0.0021628872f;
				M = 1.625f;
			} else if (V > 2460) {
				A = 0.0032095597f;
				M = 1.575f;
			} else if (V > 2225) {
				A = 0.0039043683f;
				M = 1.55f;
			} else if (V > 2015) {
				A = 0.0032229424f;
				M = 1.575f;
			} else if (V > 1890) {
				A = 0.0022033295f;
				M = 1.625f;
			} else if (V > 1810) {
				A = 0.001511001f;
				M = 1.675f;
			} else if (V > 1730) {
				A = 0.0008609958f;
				M = 1.75f;
			} else if (V > 1595) {
				A = 0.00040861467f;
				M = 1.85f;
			} else if (V > 1520) {
				A = 0.00019544733f;
				M = 1.95f;
			} else if (V > 1420) {
				A = 5.4318964e-05f;
				M = 2.125f;
			} else if (V > 1360) {
				A = 8.847743e-06f;
				M = 2.375f;
			} else if (V > 1315) {
				A = 1.4569223e-06f;
				M = 2.625f;
			} else if (V > 1280) {
				A = 2.4194853e-07f;
				M = 2.875f;
			} else if (V > 1220) {
				A = 1.6579563e-08f;
				M = 3.25f;
			} else if (V > 1185) {
				A = 4.7454696e-10f;
				M = 3.75f;
			} else if (V > 1150) {
				A = 1.3797466e-11f;
				M = 4.25f;
			} else if (V > 1100) {
				A = 4.0701578e-13f;
				M = 4.75f;
			} else if (V > 1060) {
				A = 2.938237e-14f;
				M = 5.125f;
			} else if (V > 1025) {
				A = 1.2285974e-14f;
				M = 5.25f;
			} else if (V > 980) {
				A = 2.9169382e-14f;
				M = 5.125f;
			} else if (V > 945) {
				A = 3.8550993e-13f;
				M = 4.75f;
			} else if (V > 905) {
				A = 1.1850971e-11f;
				M = 4.25f;
			} else if (V > 860) {
				A = 3.5661293e-10f;
				M = 3.75f;
			} else if (V > 810) {
				A = 1.0455133e-08f;
				M = 3.25f;
			} else if (V > 780) {
				A = 1.2911592e-07f;
				M = 2.875f;
			} else if (V > 750) {
				A = 6.8244293e-07f;
				M = 2.625f;
			} else if (V > 700) {
				A = 3.5691696e-06f;
				M = 2.375f;
			} else if (V > 640) {
				A = 1.839015e-05f;
				M = 2.125f;
			} else if (V > 600) {
				A = 5.7111745e-05f;
				M = 1.95f;
			} else if (V > 550) {
				A = 9.2265574e-05f;
				M = 1.875f;
			} else if (V > 250) {
				A = 9.337992e-05f;
				M = 1.875f;
			} else if (V > 100) {
				A = 7.225247e-05f;
				M = 1.925f;
			} else if (V > 65) {
				A = 5.792685e-05f;
				M = 1.975f;
			} else if (V > 0) {
				A = 5.206214e-05f;
				M = 2f;
			}
			// Velocities, above which, table coefficients are used to calculate the next formula.
			// These are stored in A and M.
		} else if (DragFunction == 2) {
			if (V > 1674) {
				A = 0.007947005f;
				M = 1.369999f;
			} else if (V > 1172) {
				A = 0.0010041976f;
				M = 1.6539223f;
			} else if (V > 1060) {
				A = 7.1557125e-23f;
				M = 7.9191356f;
			} else if (V > 949) {
				A = 1.3958981e-10f;
				M = 3.8143954f;
			} else if (V > 670) {
				A = 0.00023436434f;
				M = 1.7186954f;
			} else if (V > 335) {
				A = 0.00017796244f;
				M = 1.7687755f;
			} else if (V > 0) {
				A = 5.1803356e-05f;
				M = 1.9816027f;
			}
		} else if (DragFunction == 5) {
			if (V > 1730) {
				A = 0.007248548f;
				M = 1.4153857f;
			} else if (V > 1228) {
				A = 3.5056335e-05f;
				M = 2.130773f;
			} else if (V > 1116) {
				A = 1.8402948e-13f;
				M = 4.819273f;
			} else if (V > 1004) {
				A = 1.3471307e-22f;
				M = 7.8100557f;
			} else if (V > 837) {
				A = 1.03965974e-07f;
				M = 2.842048f;
			} else if (V > 335) {
				A = 0.000109301596f;
				M = 1.8109636f;
			} else if (V > 0) {
				A = 3.5196317e-05f;
				M = 2.0047786f;
			}
        } else if (DragFunction == 6) {
			if (V > 3236) {
				A = 0.04553849f;
				M = 1.1599767f;
			} else if (V > 2065) {
				A = 0.07167262f;
				M = 1.1070443f;
			} else if (V > 1311) {
				A = 0.0016667639f;
				M = 1.600851f;
			} else if (V > 1144) {
				A = 1.0148273e-07f;
				M = 2.9569676f;
			} else if (V > 1004) {
				A = 4.3154277e-18f;
				M = 6.341063f;
			} else if (V > 670) {
				A = 2.0483565e-05f;
				M = 2.1168845f;
			} else if (V > 0) {
				A = 7.5091244e-05f;
				M = 1.9203106f;
			}
        } else if (DragFunction == 7) {
			if (V > 4200) {
				A = 1.2908166e-09f;
				M = 3.2412128f;
			} else if (V > 3000) {
				A = 0.017142223f;
				M = 1.2790717f;
			} else if (V > 1470) {
				A = 0.0023335596f;
				M = 1.5269392f;
			} else if (V > 1260) {
				A = 0.0007975921f;
				M = 1.6768898f;
			} else if (V > 1110) {
				A = 5.710864e-12f;
				M = 4.321283f;
			} else if (V > 960) {
				A = 3.028651e-17f;
				M = 5.990742f;
			} else if (V > 670) {
				A = 7.522852e-06f;
				M = 2.173802f;
			} else if (V > 540) {
				A = 1.3176628e-05f;
				M = 2.0877469f;
			} else if (V > 0) {
				A = 1.3450484e-05f;
				M = 2.087023f;
			}
        } else if (DragFunction == 8) {
			if (V > 3571) {
				A = 0.0112263765f;
				M = 1.3320735f;
			} else if (V > 1841) {
				A = 0.01672526f;
				M = 1.2866204f;
			} else if (V > 1120) {
				A = 0.0022017246f;
				M = 1.5563636f;
			} else if (V > 1088) {
				A = 2.0538037e-16f;
				M = 5.8041077f;
			} else if (V > 976) {
				A = 5.9218216e-12f;
				M = 4.2927556f;
			} else if (V > 0) {
				A = 4.3917345e-05f;
				M = 1.9997811f;
			}
        }
        // V at or below 0 and V at or above 10000 both return -1 even when a band matched. A lower
        // DragCoefficient gives a larger deceleration.
        if ((A != -1) && (M != -1) && !(V <= 0) && !(V >= 10000)) {
			// Mathf.Pow works in float, so the result has float precision even though it is
			// returned as a double.
			// Drag deceleration.
			result = A * Mathf.Pow((float)V, (float)M) / DragCoefficient;
        }
		else {
			result = -1;
		}
		return result;
    }

	// Update is called once per frame
	public virtual void Update ()
	{
		// init of chamber reload
		if (bulletToChamberFlag == 1) {
			// A reload copies the current muzzle velocity and coefficient, snaps the bullet back
			// to the chamber, and restarts the flight clock and the forward travel.
			myVelocity = variables.startVel;
			myBCoef = variables.bCoef;
			chamberPos.transform.rotation = chamber.transform.rotation;
			chamberPos.transform.position = chamber.transform.position;
			bulletObj.transform.rotation = chamberPos.transform.rotation;
			bulletObj.transform.position = chamberPos.transform.position;
			bulletTimer = 0;
			bulletTransFwd = 0;
			bulletToChamberFlag = 0;
		}
		// firing flag
		if (shootFlag == 1) {
			// This is set on every flight frame. Because deltaTime is scaled, the flight plays at
			// one fifth of normal speed.
			Time.timeScale = 0.2f;
			bulletTimer += Time.deltaTime;
			// This keeps the last three bullet positions. rayDir and rayDist describe the step
			// taken since the previous frame.
			rayPos3 = rayPos2;
			rayPos2 = rayPos1;
			rayPos1 = bulletObj.transform.position;
			rayDir = (rayPos1 - rayPos2).normalized;
			rayDist = Vector3.Distance(rayPos1, rayPos2);
			// This is a simple per-frame velocity step: deceleration times the frame time is
			// subtracted from the velocity.
			retardedVelocity = (float)(ComputeDragRetardation(1, myBCoef, myVelocity) * Time.deltaTime);
			myVelocity -= retardedVelocity;
			windDrift = variables.wind * (bulletTimer - rayPos1.z / (variables.startVel * 0.3048f));
			// Divides by 3.28083 feet per metre. For example, 1135 ft/sec over a 0.02 s frame
			// moves the bullet about 6.92 forward.
			bulletTransFwd += myVelocity * Time.deltaTime / 3.28083f;
			// Drop is half of gravity * t squared. At t = 0.5 s this gives 0.5 * -9.80665 * 0.25 ≈ -1.23.
			bulletTransDown = 0.5f * gravity * Mathf.Pow(bulletTimer, 2);
			// since the bullet object is a parent, the local position should be x - windage, y - drop, and z - forward movement.
			bulletObj.transform.localPosition = new Vector3(windDrift, bulletTransDown, bulletTransFwd);
			// effect from functions below is greatly enhanced by setting Time.timeScale to 0.2f instead of the usual 1.
			if (rayDist < 50f) {
				Debug.DrawLine (rayPos2, rayPos1, Color.green, 1);
				print (myVelocity + "ft/sec");
				print (windDrift + "meter");
			}
			// The flight ends once the bullet is more than 350 forward in local space, and
			// timeScale goes back to 1.
			if (bulletObj.transform.localPosition.z > 350) {
				Time.timeScale = 1f;
				shootFlag = 0;
			}
		}
	}
}

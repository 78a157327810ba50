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
		double Variable_1 = -1;
		double Variable_2 = -1;
		double V = Velocity;
		// V is the Velocity variable.
		// Drag function index
		double Index = DragFunction;
		// Bands are tested from the highest speed down, so each branch covers the range from the
		// next lower bound up to its own bound.
		if (Index == 1) {
			if (V > 4230) {
				Variable_1 = 0.00014774041f;
				Variable_2 = 1.9565f;
			} else if (V > 3680) {
				Variable_1 = 0.00019203393f;
				Variable_2 = 1.925f;
			} else if (V > 3450) {
				Variable_1 = 0.0002894751f;
				Variable_2 = 1.875f;
			} else if (V > 3295) {
				Variable_1 = 0.0004349905f;
				Variable_2 = 1.825f;
			} else if (V > 3130) {
				Variable_1 = 0.00065204216f;
				Variable_2 = 1.775f;
			} else if (V > 2960) {
				Variable_1 = 0.00097480736f;
				Variable_2 = 1.725f;
			} else if (V > 2830) {
				Variable_1 = 0.0014537215f;
				Variable_2 = 1.675f;
			} else if (V > 2680) {
				Variable_1 = 0.0021628872f;
				Variable_2 = 1.625f;
			} else if (V > 2460) {
				Variable_1 = 0.0032095597f;
				Variable_2 = 1.575f;
			} else if (V > 2225) {
				Variable_1 = 0.0039043683f;
				Variable_2 = 1.55f;
			} else if (V > 2015) {
				Variable_1 = 0.0032229424f;
				Variable_2 = 1.575f;
			} else if (V > 1890) {
				Variable_1 = 0.0022033295f;
				Variable_2 = 1.625f;
			} else if (V > 1810) {
				Variable_1 = 0.001511001f;
				Variable_2 = 1.675f;
			} else if (V > 1730) {
				Variable_1 = 0.0008609958f;
				Variable_2 = 1.75f;
			} else if (V > 1595) {
				Variable_1 = 0.00040861467f;
				Variable_2 = 1.85f;
			} else if (V > 1520) {
				Variable_1 = 0.00019544733f;
				Variable_2 = 1.95f;
			} else if (V > 1420) {
				Variable_1 = 5.4318964e-05f;
				Variable_2 = 2.125f;
			} else if (V > 1360) {
				Variable_1 = 8.847743e-06f;
				Variable_2 = 2.375f;
			} else if (V > 1315) {
				Variable_1 = 1.4569223e-06f;
				Variable_2 = 2.625f;
			} else if (V > 1280) {
				Variable_1 = 2.4194853e-07f;
				Variable_2 = 2.875f;
			} else if (V > 1220) {
				Variable_1 = 1.6579563e-08f;
				Variable_2 = 3.25f;
			} else if (V > 1185) {
				Variable_1 = 4.7454696e-10f;
				Variable_2 = 3.75f;
			} else if (V > 1150) {
				Variable_1 = 1.3797466e-11f;
				Variable_2 = 4.25f;
			} else if (V > 1100) {
				Variable_1 = 4.0701578e-13f;
				Variable_2 = 4.75f;
			} else if (V > 1060) {
				Variable_1 = 2.938237e-14f;
				Variable_2 = 5.125f;
			} else if (V > 1025) {
				Variable_1 = 1.2285974e-14f;
				Variable_2 = 5.25f;
			} else if (V > 980) {
				Variable_1 = 2.9169382e-14f;
				Variable_2 = 5.125f;
			} else if (V > 945) {
				Variable_1 = 3.8550993e-13f;
				Variable_2 = 4.75f;
			} else if (V > 905) {
				Variable_1 = 1.1850971e-11f;
				Variable_2 = 4.25f;
			} else if (V > 860) {
				Variable_1 = 3.5661293e-10f;
				Variable_2 = 3.75f;
			} else if (V > 810) {
				Variable_1 = 1.0455133e-08f;
				Variable_2 = 3.25f;
			} else if (V > 780) {
				Variable_1 = 1.2911592e-07f;
				Variable_2 = 2.875f;
			} else if (V > 750) {
				Variable_1 = 6.8244293e-07f;
				Variable_2 = 2.625f;
			} else if (V > 700) {
				Variable_1 = 3.5691696e-06f;
				Variable_2 = 2.375f;
			} else if (V > 640) {
				Variable_1 = 1.839015e-05f;
				Variable_2 = 2.125f;
			} else if (V > 600) {
				Variable_1 = 5.7111745e-05f;
				Variable_2 = 1.95f;
			} else if (V > 550) {
				Variable_1 = 9.2265574e-05f;
				Variable_2 = 1.875f;
			} else if (V > 250) {
				Variable_1 = 9.337992e-05f;
				Variable_2 = 1.875f;
			} else if (V > 100) {
				Variable_1 = 7.225247e-05f;
				Variable_2 = 1.925f;
			} else if (V > 65) {
				Variable_1 = 5.792685e-05f;
				Variable_2 = 1.975f;
			} else if (V > 0) {
				Variable_1 = 5.206214e-05f;
				Variable_2 = 2f;
			}
			// Velocities, above which, table coefficients are used to calculate the next formula.
			// These are stored in variable_1 and variable_2.
		} else if (Index == 2) {
			if (V > 1674) {
				Variable_1 = 0.007947005f;
				Variable_2 = 1.369999f;
			} else if (V > 1172) {
				Variable_1 = 0.0010041976f;
				Variable_2 = 1.6539223f;
			} else if (V > 1060) {
				Variable_1 = 7.1557125e-23f;
				Variable_2 = 7.9191356f;
			} else if (V > 949) {
				Variable_1 = 1.3958981e-10f;
				Variable_2 = 3.8143954f;
			} else if (V > 670) {
				Variable_1 = 0.00023436434f;
				Variable_2 = 1.7186954f;
			} else if (V > 335) {
				Variable_1 = 0.00017796244f;
				Variable_2 = 1.7687755f;
			} else if (V > 0) {
				Variable_1 = 5.1803356e-05f;
				Variable_2 = 1.9816027f;
			}
		} else if (Index == 5) {
			if (V > 1730) {
				Variable_1 = 0.007248548f;
				Variable_2 = 1.4153857f;
			} else if (V > 1228) {
				Variable_1 = 3.5056335e-05f;
				Variable_2 = 2.130773f;
			} else if (V > 1116) {
				Variable_1 = 1.8402948e-13f;
				Variable_2 = 4.819273f;
			} else if (V > 1004) {
				Variable_1 = 1.3471307e-22f;
				Variable_2 = 7.8100557f;
			} else if (V > 837) {
				Variable_1 = 1.03965974e-07f;
				Variable_2 = 2.842048f;
			} else if (V > 335) {
				Variable_1 = 0.000109301596f;
				Variable_2 = 1.8109636f;
			} else if (V > 0) {
				Variable_1 = 3.5196317e-05f;
				Variable_2 = 2.0047786f;
			}
        } else if (Index == 6) {
			if (V > 3236) {
				Variable_1 = 0.04553849f;
				Variable_2 = 1.1599767f;
			} else if (V > 2065) {
				Variable_1 = 0.07167262f;
				Variable_2 = 1.1070443f;
			} else if (V > 1311) {
				Variable_1 = 0.0016667639f;
				Variable_2 = 1.600851f;
			} else if (V > 1144) {
				Variable_1 = 1.0148273e-07f;
				Variable_2 = 2.9569676f;
			} else if (V > 1004) {
				Variable_1 = 4.3154277e-18f;
				Variable_2 = 6.341063f;
			} else if (V > 670) {
				Variable_1 = 2.0483565e-05f;
				Variable_2 = 2.1168845f;
			} else if (V > 0) {
				Variable_1 = 7.5091244e-05f;
				Variable_2 = 1.9203106f;
			}
        } else if (Index == 7) {
			if (V > 4200) {
				Variable_1 = 1.2908166e-09f;
				Variable_2 = 3.2412128f;
			} else if (V > 3000) {
				Variable_1 = 0.017142223f;
				Variable_2 = 1.2790717f;
			} else if (V > 1470) {
				Variable_1 = 0.0023335596f;
				Variable_2 = 1.5269392f;
			} else if (V > 1260) {
				Variable_1 = 0.0007975921f;
				Variable_2 = 1.6768898f;
			} else if (V > 1110) {
				Variable_1 = 5.710864e-12f;
				Variable_2 = 4.321283f;
			} else if (V > 960) {
				Variable_1 = 3.028651e-17f;
				Variable_2 = 5.990742f;
			} else if (V > 670) {
				Variable_1 = 7.522852e-06f;
				Variable_2 = 2.173802f;
			} else if (V > 540) {
				Variable_1 = 1.3176628e-05f;
				Variable_2 = 2.0877469f;
			} else if (V > 0) {
				Variable_1 = 1.3450484e-05f;
				Variable_2 = 2.087023f;
			}
        } else if (Index == 8) {
			if (V > 3571) {
				Variable_1 = 0.0112263765f;
				Variable_2 = 1.3320735f;
			} else if (V > 1841) {
				Variable_1 = 0.01672526f;
				Variable_2 = 1.2866204f;
			} else if (V > 1120) {
				Variable_1 = 0.0022017246f;
				Variable_2 = 1.5563636f;
			} else if (V > 1088) {
				Variable_1 = 2.0538037e-16f;
				Variable_2 = 5.8041077f;
			} else if (V > 976) {
				Variable_1 = 5.9218216e-12f;
				Variable_2 = 4.2927556f;
			} else if (V > 0) {
				Variable_1 = 4.3917345e-05f;
				Variable_2 = 1.9997811f;
			}
        }
        // Drag deceleration.
        double decel;
        // V at or below 0 and V at or above 10000 both return -1 even when a band matched. A lower
        // DragCoefficient gives a larger deceleration.
        if ((Variable_1 != -1) && (Variable_2 != -1) && !(V <= 0) && !(V >= 10000)) {
			// Mathf.Pow works in float, so the result has float precision even though it is
			// returned as a double.
			decel = Variable_1 * Mathf.Pow((float)V, (float)Variable_2) / DragCoefficient;
			result = decel;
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
				print (string.Empty + myVelocity + "ft/sec");
				print (string.Empty + windDrift + "meter");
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

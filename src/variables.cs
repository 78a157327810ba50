/*
 * Turns HUD slider values into shared static ballistic inputs every frame. When
 * ShootingHud.calcVars is raised, it pushes them into pRetard, sets its pSetVarsFlag, redirects
 * Physics.gravity and requests animal and tree setup. A one-shot flag loads one of four hand-sway
 * presets, and a countdown mutes scope clicks briefly. The animal's distance, slope and heading
 * transforms are refreshed each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class variables : MonoBehaviour
{
	[NonSerialized]
	public static float initDist = 150;
	[NonSerialized]
	public static float initanimalMovement;
	[NonSerialized]
	public static float initWind;
	[NonSerialized]
	public static float animalDist = 150f;
	[NonSerialized]
	public static float animalDir = 120f;
	[NonSerialized]
	public static float animalMovement;
	[NonSerialized]
	public static float vertAngle;
	[NonSerialized]
	public static float wind;
	[NonSerialized]
	public static float envLight = 1f;
	[NonSerialized]
	public static float bCoef = 0.242f;
	[NonSerialized]
	public static float mBar = 1000f;
	[NonSerialized]
	public static float initStartVel = 1135f;
	[NonSerialized]
	public static float startVel = 1135f;
	[NonSerialized]
	public static float weight = 55f;
	[NonSerialized]
	public static float tempC = 15.0f;
	[NonSerialized]
	public static float initZeroRange = 100;
	[NonSerialized]
	public static float zeroRange = 100f;
	[NonSerialized]
	public static float scopeHeight = 45;
	[NonSerialized]
	public static int playClickFlag;
	public AudioClip clickClip;
	private int muteSoundflag = 1;
	[NonSerialized]
	public static float muteSoundTimeout = 2;
	[NonSerialized]
	public static int unitSwitch = 1;// 1 = Imperial, 2 = Metric
	[NonSerialized]
	public static float bCalcDist = 150;
	[NonSerialized]
	public static float bCalcVel = 800;
	[NonSerialized]
	public static float bCalcWind = 0;
	[NonSerialized]
	public static float bCalcWeight = 150;
	[NonSerialized]
	public static float bCalcCoef = 0.5f;
	[NonSerialized]
	public static float bCalcTemp = 32.0f;
	[NonSerialized]
	public static float bCalcPress = 1000.0f;
	[NonSerialized]
	public static float bCalcScopeZero = 100;
	[NonSerialized]
	public static float bCalcScopeH = 45;
	[NonSerialized]
	public static float bCalcMove = 10;
	[NonSerialized]
	public static float bCalcDir = 30;
	[NonSerialized]
	public static float bCalcVertAngle = 30;
	[NonSerialized]
	public static float bCalcScopeX;
	[NonSerialized]
	public static float bCalcScopeY;
	[NonSerialized]
	public static float bReticleIncr = 0.0055555557f;
	[NonSerialized]
	public static int reticleIndex = 1;
	[NonSerialized]
	public static int setUnsteadyFlag = 2;
	[NonSerialized]
	public static int activeUnsteadyType;
	[NonSerialized]
	public static float unsteadyAmpl = 1300f;
	[NonSerialized]
	public static float unsteadyFreq = 3.5f;
	[NonSerialized]
	public static float unsteadyAmpl2 = 1600f;
	[NonSerialized]
	public static float unsteadyFreq2 = 2.5f;
	[NonSerialized]
	public static float breathAmpl = 2000;
	[NonSerialized]
	public static float breathFreq = 1.5f;
	[NonSerialized]
	public static float muscleAmpl = 2500;
	[NonSerialized]
	public static float muscleFreq = 4f;
	[NonSerialized]
	public static int getDebugVal = 0;
	private int debugFlag;
	private string debugTXT = "debugs";
	public Transform animalParent;
	public Transform animalVertAng;
	public Transform animalDirection;
	public GameObject rain;
	public Vector3 gravityNormal;
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Capture val. from sliders...
		bCalcDist = ShootingHud.bGuiDist / ShootingHud.unitMtrYrd;
		// Slider values are divided or multiplied by the HUD's unit factors, so these bCalc fields
		// hold values converted out of the display units. Direction, coefficient, weight, angle
		// and pressure are copied unchanged.
		bCalcMove = ShootingHud.bGuiMove / ShootingHud.unitMsMph;
		bCalcWind = ShootingHud.bGuiWind / ShootingHud.unitMsMph;
		bCalcVel = ShootingHud.MuzzleVelocity * ShootingHud.unitMsFtS;
		bCalcScopeZero = ShootingHud.bGuiScopeZero / ShootingHud.unitMtrYrd;
		bCalcDir = ShootingHud.bGuiDir;
		bCalcCoef = ShootingHud.BallisticCoefficient;
		bCalcWeight = ShootingHud.bGuiWeight;
		bCalcVertAngle = ShootingHud.bGuiVertAngle;
		bCalcPress = ShootingHud.bGuiPress;
		// With unitSwitch 1, temperature goes from Celsius to Fahrenheit (15 C becomes 59 F) and
		// scope height from millimetres to inches (45 mm is about 1.77 in). With unitSwitch 2 both
		// pass through, and any other value leaves the previous results in place.
		if (unitSwitch == 1) {
			bCalcTemp = (1.8f * ShootingHud.bGuiTemp) + 32.0f;
			bCalcScopeH = ShootingHud.bGuiScopeH / 25.4f;
		}
		if (unitSwitch == 2) {
			bCalcTemp = ShootingHud.bGuiTemp;
			bCalcScopeH = ShootingHud.bGuiScopeH;
		}
		// Everything in this block runs once per request rather than every frame.
		if (ShootingHud.calcVars == 1) {
			// limit the walkspeed between 0 and "Max Walk Speed".
			animal.WalkSpeed = Mathf.Clamp (animal.WalkSpeed, 0, animal.MaxWalkSpeed);
			// if MOA we need normalize the reticle increment with 1 moa.
			if (ShootingHud.bGuiscopeUnit == 1) {
				// Scope units 1 to 4 each select a fixed per-click increment. Any other unit keeps
				// whatever increment was last set, which starts at the unit 1 value.
				bReticleIncr = 0.0055555557f;
			}
			if (ShootingHud.bGuiscopeUnit == 2) {
				bReticleIncr = 0.004166667f;
			}
			if (ShootingHud.bGuiscopeUnit == 3) {
				bReticleIncr = 0.0020833334f;
			}
			if (ShootingHud.bGuiscopeUnit == 4) {
				bReticleIncr = 0.005729578f;
			}
			playClickFlag = 1;
			pRetard.pWind = bCalcWind;
			// Dividing by Rad2Deg turns degrees into radians, and sin(a + 90°) equals cos(a). A
			// 30° slope gives about 0.866, and level ground gives 1.
			pRetard.pVertAngleMult = Mathf.Sin ((bCalcVertAngle + 90) / Mathf.Rad2Deg);
			pRetard.bCoef = bCalcCoef;
			pRetard.pTemp = bCalcTemp;
			pRetard.pWeight = bCalcWeight;
			pRetard.pMBar = bCalcPress;
			pRetard.xClickSum = ShootingHud.bGuiScopeY * bReticleIncr;
			pRetard.yClickSum = ShootingHud.bGuiScopeX * bReticleIncr;
			if (ShootingHud.BulletTypeIndex == 1) {
				pRetard.retCoefRate = 0.41f;
			} else if (ShootingHud.BulletTypeIndex == 2) {
				pRetard.retCoefRate = 0.49f;
			}
			// make gravity "normal" basic don the vert. angle of the animal object.
			gravityNormal = animalDirection.transform.up * -9.81f;
			Physics.gravity = gravityNormal;
			pRetard.pSetVarsFlag = 1;
			if (animal.isAlive == 0) {
				animal.setupAnimal = 1;
			}
			envBushCircle.randomizeTrees = 1;
			// reset computing flag for next time...
			ShootingHud.calcVars = 0;
		}
		// setup unsteady.
		if (setUnsteadyFlag != 0) {
			// setUnsteadyFlag starts at 2, so the first Update applies preset 2. Values 1 to 4
			// load a preset and record it in activeUnsteadyType, while any other nonzero value
			// only clears the flag.
			if (setUnsteadyFlag == 1) {
				// smooth
				activeUnsteadyType = 1;
				unsteadyAmpl = 4600f;
				unsteadyFreq = 2;
				unsteadyAmpl2 = 4000f;
				unsteadyFreq2 = 2.2f;
				breathAmpl = 5000;
				breathFreq = 1;
				muscleAmpl = 6500;
				muscleFreq = 1;
			}
			if (setUnsteadyFlag == 2) {
				// md
				activeUnsteadyType = 2;
				unsteadyAmpl = 1600f;
				unsteadyFreq = 4.5f;
				unsteadyAmpl2 = 2000f;
				unsteadyFreq2 = 3.5f;
				breathAmpl = 3000;
				breathFreq = 2;
				muscleAmpl = 3500;
				muscleFreq = 3f;
			}
			if (setUnsteadyFlag == 3) {
				// lt
				activeUnsteadyType = 3;
				unsteadyAmpl = 1300f;
				unsteadyFreq = 3.5f;
				unsteadyAmpl2 = 1600f;
				unsteadyFreq2 = 2.8f;
				breathAmpl = 2000;
				breathFreq = 2.5f;
				muscleAmpl = 2500;
				muscleFreq = 4f;
			}
			if (setUnsteadyFlag == 4) {
				// hvw
				activeUnsteadyType = 4;
				unsteadyAmpl = 800f;
				unsteadyFreq = 6.4f;
				unsteadyAmpl2 = 700f;
				unsteadyFreq2 = 5.7f;
				breathAmpl = 600;
				breathFreq = 3.4f;
				muscleAmpl = 800;
				muscleFreq = 7f;
			}
			// and reset move flag.
			setUnsteadyFlag = 0;
		}
		// A little "hack" to avoid the audio "beep beep beep" as we change scope u/d.
		if ((playClickFlag == 1) && (muteSoundflag == 0)) {
			// Plays only when a click was requested and the countdown below has finished. The
			// request is cleared after playing.
			audio.PlayOneShot (clickClip);
			playClickFlag = 0;
		}
		// restore sounds after some sec, to avoid stacking...
		if (muteSoundTimeout > 1) {
			// muteSoundTimeout starts at 2 and counts down in seconds while it is above 1. For
			// about the first second, clicks stay muted and requests are dropped; once the value
			// reaches 1 or less, the mute lifts.
			muteSoundTimeout -= Time.deltaTime;
			playClickFlag = 0;
			muteSoundflag = 1;
		} else {
			muteSoundflag = 0;
		}
		// End "hack".
		// Direction and movement
		environment.envRotation = (animal.WalkSpeed * 360) / (2 * Mathf.PI * bCalcDist) * Time.deltaTime * Mathf.Sin (bCalcDir * Mathf.PI / 180f);
		Vector3 parentPos = animalParent.localPosition;
		// Converts yards to metres before placing the animal on its parent's z axis: 150 becomes
		// 137.16.
		parentPos.z = bCalcDist * 0.9144f;
		animalParent.localPosition = parentPos;
		// Transform properties return copies, so each vector is read, changed and written back.
		Vector3 vertAngles = animalVertAng.localEulerAngles;
		vertAngles.x = bCalcVertAngle;
		animalVertAng.localEulerAngles = vertAngles;
		Vector3 dirAngles = animalDirection.localEulerAngles;
		dirAngles.y = bCalcDir;
		animalDirection.localEulerAngles = dirAngles;
	}
}

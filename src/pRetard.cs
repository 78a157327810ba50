/*
 * Simulates a rifle shot frame by frame with a closed-form ballistic model and resolves what the
 * bullet strikes. A setup pass runs while pSetVarsFlag is 1. It reads the shot parameters from
 * variables, derives the retardation coefficient, tilts the chamber to the zero angle and puts the
 * line-of-sight marker at the target distance. While pShootFlag is 1, each frame moves the bullet
 * along its drop, velocity and drift curves, linecasts the segment it covered, and turns the layer
 * it hit into scores and animal state. Value 2 ends the shot for one frame, and the static results
 * feed the inspect figures.
 */
using UnityEngine;


[System.Serializable]
public class pRetard : MonoBehaviour {

	[System.NonSerialized]
	public static int pShootFlag;
	public GameObject chamberPos;
	public GameObject chamber;
	public GameObject bulletObj;
	public GameObject lineOfSight;
	public GameObject lineOfSightPos;
	RaycastHit hit;
	Vector3 bulletHit;
	Vector3 rayPos1;
	Vector3 rayPos2;
	Vector3 rayPos3;
	[System.NonSerialized]
	public static Vector3 hitPos1;
	[System.NonSerialized]
	public static Vector3 hitPos2;
	[System.NonSerialized]
	public static float hitDist;
	[System.NonSerialized]
	public static float hitAngle;
	[System.NonSerialized]
	public static float hitDir;
	[System.NonSerialized]
	public static float hitMove;
	[System.NonSerialized]
	public static float hitWind;
	[System.NonSerialized]
	public static float hitEnvLight;
	Vector3 rayDir;
	float rayDist;
	Vector3 rayDirInit;
	Vector3 rayposInit;
	public bool isHit;
	public int ValidLayerMask;
	public int layerMaskVital;
	public int layerMaskVital2;
	public int layerMaskMissed;
	public int layerMaskTree;
	public int layerMaskBlock;
	[System.NonSerialized]
	public static int didHitTree;
	[System.NonSerialized]
	public static int didHitVitalPrimary;
	[System.NonSerialized]
	public static int didHitVitalSecondary;
	[System.NonSerialized]
	public static int didNotHit;
	public Texture2D treeTexture;
	public Color treeTextureValue;
	[System.NonSerialized]
	public static float pZeroRange;
	[System.NonSerialized]
	public static float pVelocity;
	float pFlyTime;
	[System.NonSerialized]
	public static float pBulletTravel;
	int calcInspectHitDebug;
	[System.NonSerialized]
	public static int pSetVarsFlag=1;
	[System.NonSerialized]
	public static int setZeroRange=1;
	[System.NonSerialized]
	public static float pStartVelocity = 800f;
	[System.NonSerialized]
	public static float pBulletDrop;
	float pAltitude = 500f;
	float pStandardPressure = 1000f;
	[System.NonSerialized]
	public static float pWeight = 150f;
	[System.NonSerialized]
	public static float pScopeHeight = 3f;
	[System.NonSerialized]
	public static float pVertAngleMult = 1;
	[System.NonSerialized]
	public static float pTemp = 59f;
	[System.NonSerialized]
	public static float pMBar = 1000f;
	[System.NonSerialized]
	public static float pWind = 3f;
	float mc = 246f;
	[System.NonSerialized]
	public static float bCoef = 0.242f;
	[System.NonSerialized]
	public static float retCoefRate = 0.5f;
	[System.NonSerialized]
	public static float reticleIncr = 5.55555556e-3f;
	float adjBCoef;
	float retCoef;
	float adjRetCoef;
	public float retardationAngle;
	[System.NonSerialized]
	public static float xClickSum;
	[System.NonSerialized]
	public static float yClickSum;
	[System.NonSerialized]
	public static float windage;
	[System.NonSerialized]
	public static float windageToMeter;
	[System.NonSerialized]
	public static float debugDrop;
	[System.NonSerialized]
	public static float debugscopeH;
	[System.NonSerialized]
	public static float Range;

	[System.NonSerialized]
	public static float inspectVelocityStart;
	[System.NonSerialized]
	public static float inspectVelocity;
	[System.NonSerialized]
	public static float inspectDrop;
	[System.NonSerialized]
	public static float inspectDrift;
	[System.NonSerialized]
	public static float inspectFlightTime;
	[System.NonSerialized]
	public static float inspectWalkDrift;
	[System.NonSerialized]
	public static float inspectEnergy;
	[System.NonSerialized]
	public static float inspectEnergyStart;
	[System.NonSerialized]
	public static float inspectEnergyLoss;
	[System.NonSerialized]
	public static float wakeUpCounter;

	public void Start () {

	}
	
	public void Update () {
		
		//set variables
		if(pSetVarsFlag == 1)
		{ 
			isHit = false;
			pBulletTravel = 0f;
			pFlyTime = 0f;
			// Start speed and both retardation coefficients are fixed once here, and the flight
			// loop only reads them.
			pVelocity = variables.bCalcVel;
			pStartVelocity = pVelocity;
			adjBCoef = variables.bCalcVel*518f/518f * Mathf.Exp(0) * 1f;
			// The coefficient grows with start speed: with bCalcCoef 0.242, mc 246 and a start
			// speed of 2800, 2800^0.45 is about 35.6, so retCoef comes to about 2119.
			retCoef = variables.bCalcCoef*mc*Mathf.Pow(pStartVelocity,0.45f);
			// The extra factors multiply to exactly 1, so adjRetCoef equals retCoef.
			adjRetCoef = retCoef*518f/518 * Mathf.Exp(0) * 1f;
			debugscopeH = variables.bCalcScopeH;
			// Drop at the zero distance, from the same formula the flight loop uses but with
			// bCalcScopeZero in place of travel.
			debugDrop = Mathf.Pow(41.68f/pStartVelocity / (1/variables.bCalcScopeZero-1/(adjRetCoef-(0.75f+ 0.00006f*variables.bCalcScopeZero)*retCoefRate*variables.bCalcScopeZero)),2);
			Range = variables.bCalcScopeZero*36; //yards to inches
			// This angle lifts the bore so the path meets the sight line at the zero distance,
			// using drop plus scope height over the zero range, all in inches. A zero of 200 gives
			// a Range of 7200, and a combined 10 gives about 0.08 degrees.
			retardationAngle = Mathf.Atan((debugDrop+debugscopeH)/Range)*Mathf.Rad2Deg;
			// The angle is kept to 0..0.51 degrees, and anything above 0.5 sets debug state 8.
			retardationAngle = Mathf.Clamp(retardationAngle,0,0.51f);
			if(retardationAngle>0.5f) debugText.debugState = 8;
			else debugText.textContent = debugText.textContent + "";
			var tReticleDn = chamber.transform.localRotation;
			var tReticleDnEuler = tReticleDn.eulerAngles;
			// A negative x tilts the chamber up, and vertical clicks add to the zero angle.
			tReticleDnEuler.x = -retardationAngle-yClickSum;
			tReticleDn.eulerAngles = tReticleDnEuler;
			chamber.transform.localRotation = tReticleDn;
			// The rotation is read back after the pitch write so that setting the yaw from
			// horizontal clicks keeps that pitch.
			var tReticleWind = chamber.transform.localRotation;
			var tReticleWindEuler = tReticleWind.eulerAngles;
			tReticleWindEuler.y = xClickSum;
			tReticleWind.eulerAngles = tReticleWindEuler;
			chamber.transform.localRotation = tReticleWind;
			var tChamberScopeHeight = chamber.transform.localPosition;
			// Dividing by 1000 and multiplying by 25.4 equals multiplying by 0.0254, so the
			// chamber sits the scope height, converted from inches to metres, below the sight.
			tChamberScopeHeight.y = -variables.bCalcScopeH/1000*25.4f;
			chamber.transform.localPosition = tChamberScopeHeight;
			chamberPos.transform.position = chamber.transform.position;
			chamberPos.transform.rotation = chamber.transform.rotation;
			// The bullet starts at the tilted chamber and stays hidden until the flight loop shows
			// it.
			bulletObj.transform.position = chamberPos.transform.position;
			bulletObj.transform.rotation = chamberPos.transform.rotation;
			bulletObj.renderer.enabled = false;
			var tLOs = lineOfSight.transform.localPosition;
			// The target distance, converted from yards to metres, places the sight-line marker at
			// the target.
			tLOs.z = variables.bCalcDist*0.9144f;
			lineOfSight.transform.localPosition = tLOs;
			lineOfSightPos.transform.position = lineOfSight.transform.position;
			didHitTree=0;
			didHitVitalPrimary=0;
			didHitVitalSecondary=0;
			didNotHit=0;
			// Clearing the flag stops this block from running again until something sets it back
			// to 1.
			pSetVarsFlag=0;
		}
		
		if(pShootFlag == 1)
		{
			// Game time slows to a fifth during flight, and because Time.deltaTime is scaled, the
			// ballistics advance in game time.
			Time.timeScale = 0.2f;
			//add to fly time
			pFlyTime += Time.deltaTime;
			
			// Travel grows by a third of last frame's speed per game second. Speed, drop and drift
			// below are closed-form functions of total travel, not integrated. With retCoefRate
			// 0.5, speed is start*(1-1.5*travel/adjRetCoef)^2, so with adjRetCoef 2119 and a
			// travel of 100 a start of 2800 falls to about 2417.
			pBulletTravel += pVelocity*0.33333334f*Time.deltaTime;

			//bullet speed
			pVelocity = pStartVelocity*Mathf.Pow((1-3*retCoefRate*pBulletTravel/adjRetCoef),(1/retCoefRate));
			//add bullet drop
			pBulletDrop = Mathf.Pow(41.68f/pStartVelocity/(1/pBulletTravel-1/(adjRetCoef-(0.75f+0.00006f*pBulletTravel)*retCoefRate*pBulletTravel)),2)*pVertAngleMult;
			
			//bullet drift
			windage = 79.2f*pBulletTravel*pWind/pStartVelocity/(adjRetCoef/pBulletTravel - 1 - retCoefRate)/pBulletTravel/1.05f*100;
			// windage is expressed per 100 of travel, so scaling it by travel/100 and 0.0254 gives
			// the sideways offset in metres for x. Drop is turned from inches into metres for y,
			// and travel from yards into metres for z, all in the parent's local space.
			windageToMeter = windage*pBulletTravel/100*25.4f/1000;
			//change bullet position
			bulletObj.transform.localPosition = new Vector3(windageToMeter,-pBulletDrop*0.0254f,pBulletTravel*0.9144f);
			
			//shift ray up a notch
			rayPos3 = rayPos2;
			// The previous position is kept so each linecast covers the whole step since the last
			// frame, and a fast step cannot jump over a collider.
			rayPos2 = rayPos1;
			rayPos1 = bulletObj.transform.position;
			
			//hit stuff
			rayDir = (rayPos1-rayPos2).normalized;
			rayDist = Vector3.Distance(rayPos1,rayPos2);
			//enable valid layer mask for specity bullet cast hit
			ValidLayerMask = -2;
			layerMaskVital = 512;
			layerMaskVital2 = 1024;
			layerMaskMissed = 2048;
			layerMaskTree = 4096;
			layerMaskBlock = 8192;
			// The bullet becomes visible only after three units of travel.
			if(pBulletTravel>3.0f)
			{
				bulletObj.renderer.enabled = true;
			}
			// The tree layer is cast alone first. The tree texture's green channel at the hit UV
			// decides the result: 0.5 or less stops the shot as a miss, and anything higher lets
			// it pass.
			if(Physics.Linecast(rayPos2,rayPos1,out hit, layerMaskTree))
			{
				if(animal.isAlive == 1)
				{
					treeTextureValue = treeTexture.GetPixelBilinear(hit.textureCoord.x, hit.textureCoord.y);
					if(treeTextureValue.g<=0.5f)
					{
						hitPos1 = rayPos1;
						hitPos2 = rayPos2;
						bulletHit = hit.point;
						hitDist = variables.bCalcDist;
						hitAngle = variables.bCalcVertAngle;
						hitDir = variables.bCalcDir;
						hitMove = animal.WalkSpeed;
						hitWind = variables.bCalcWind;
						hitEnvLight = variables.envLight;
						calcInspectHitDebug = 1;
						
						
						if(HuntChallenge.HuntActiveFlag>0)
						{
							//score outputs
							HuntChallenge.gHitType = 0;
							HuntChallenge.hasShotFlag = 1;
							HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
							writeScore.totalMiss++;
							writeScore.hitScore = 0;
							HuntChallenge.calculateScore = 1;
						}
						
						debugText.debugState = 1;
						didHitTree = 0;
						// A dense-tree stop clears wasShotAt and leaves the animal alive.
						animal.wasShotAt = false;
						animal.isAlive = 1;
						pShootFlag = 2;
					}
					else
					{
						// Light foliage lets the bullet go on, so the linecast below looks past the tree layer.
						ValidLayerMask &= ~layerMaskTree;
					}
				}
			}
			// The second cast uses the remaining layers. Only the branch for the first collider's
			// layer fires, and every branch is skipped once the animal is dead.
			if(Physics.Linecast(rayPos2,rayPos1,out hit, ValidLayerMask))
			{
				if(animal.isAlive == 1)
				{
					// Layer 13 counts as a miss scored 3 in hunt mode, keeps the animal alive and
					// raises getHitData.
					if(hit.collider.gameObject.layer == 13)
					{
						
						print("hit block");
						debugText.debugState = 5;
						//stuff
						animal.getHitData = 1;
						hitPos1 = rayPos1;
						hitPos2 = rayPos2;
						bulletHit = hit.point;
						hitDist = variables.bCalcDist;
						hitAngle = variables.bCalcVertAngle;
						hitDir = variables.bCalcDir;
						hitMove = animal.WalkSpeed;
						hitWind = variables.bCalcWind;
						hitEnvLight = variables.envLight;
						calcInspectHitDebug = 1;
						
						inspect.animalTypeKilled = animal.activeAnimal;
						variables.getDebugVal = 1;
						
						if(HuntChallenge.HuntActiveFlag>0)
						{
							//score outputs
							HuntChallenge.gHitType = 0;
							HuntChallenge.hasShotFlag = 1;
							HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
							writeScore.totalMiss++;
							writeScore.hitScore = 3;
							HuntChallenge.calculateScore = 1;
						}
						
						animal.wasShotAt = true;
						animal.isAlive = 1;
						pShootFlag = 2;
						
					}
					
					// Layer 9 is a kill: the ragdoll switches on, isAlive becomes 0, and in main
					// state 0 the wake timer starts at 1.
					if(hit.collider.gameObject.layer == 9)
					{
						print("hit vital");
						debugText.debugState = 2;
						//turn on ragdoll
						animal.switchRagdoll = 1;
						//stuff
						hitPos1 = rayPos1;
						hitPos2 = rayPos2;
						bulletHit = hit.point;
						hitDist = variables.bCalcDist;
						hitAngle = variables.bCalcVertAngle;
						hitDir = variables.bCalcDir;
						hitMove = animal.WalkSpeed;
						hitWind = variables.bCalcWind;
						hitEnvLight = variables.envLight;
						calcInspectHitDebug = 1;
						inspect.animalTypeKilled = animal.activeAnimal;
						variables.getDebugVal = 1;
						if(HuntChallenge.HuntActiveFlag>0)
						{
							//score outputs
							HuntChallenge.gHitType = 1;
							HuntChallenge.hasShotFlag = 1;
							HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
							writeScore.totalKill++;
							writeScore.hitScore = 3;
							HuntChallenge.calculateScore = 1;
						}
						animal.wasShotAt = true;
						animal.isAlive = 0;
						if(logics.mainState == 0)
							wakeUpCounter = 1;
						pShootFlag = 2;
					}
					
					// Layer 10 is handled like layer 9, but hunt mode records hit type 2.
					if(hit.collider.gameObject.layer == 10)
					{
						print("hit head");
						debugText.debugState = 3;
						//turn on ragdoll
						animal.switchRagdoll = 1;
						//stuff
						hitPos1 = rayPos1;
						hitPos2 = rayPos2;
						bulletHit = hit.point;
						hitDist = variables.bCalcDist;
						hitAngle = variables.bCalcVertAngle;
						hitDir = variables.bCalcDir;
						hitMove = animal.WalkSpeed;
						hitWind = variables.bCalcWind;
						hitEnvLight = variables.envLight;
						calcInspectHitDebug = 1;
						inspect.animalTypeKilled = animal.activeAnimal;
						variables.getDebugVal = 1;
						if(HuntChallenge.HuntActiveFlag>0)
						{
							//score outputs
							HuntChallenge.gHitType = 2;
							HuntChallenge.hasShotFlag = 1;
							HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
							writeScore.totalKill++;
							writeScore.hitScore = 3;
							HuntChallenge.calculateScore = 1;
						}
						animal.wasShotAt = true;
						animal.isAlive = 0;
						if(logics.mainState == 0)
							wakeUpCounter = 1;
						pShootFlag = 2;
					}
					// Layer 11 is a miss scored 3, handled like the layer 13 branch.
					if(hit.collider.gameObject.layer == 11)
					{
						print("missed");
						debugText.debugState = 4;
						//stuff
						animal.getHitData = 1;
						hitPos1 = rayPos1;
						hitPos2 = rayPos2;
						bulletHit = hit.point;
						hitDist = variables.bCalcDist;
						hitAngle = variables.bCalcVertAngle;
						hitDir = variables.bCalcDir;
						hitMove = animal.WalkSpeed;
						hitWind = variables.bCalcWind;
						hitEnvLight = variables.envLight;
						calcInspectHitDebug = 1;
						
						inspect.animalTypeKilled = animal.activeAnimal;
						variables.getDebugVal = 1;
						if(HuntChallenge.HuntActiveFlag>0)
						{
							//score outputs
							HuntChallenge.gHitType = 0;
							HuntChallenge.hasShotFlag = 1;
							HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
							writeScore.totalMiss++;
							writeScore.hitScore = 3;
							HuntChallenge.calculateScore = 1;
						}
						animal.wasShotAt = true;
						animal.isAlive = 1;
						pShootFlag = 2;
					}
					
				}
			}
			// The shot is scored as a miss once the bullet has gone 15 metres past the target
			// distance. Travel and distance are in yards, so both are converted to metres.
			if(pBulletTravel*0.9144f>variables.bCalcDist*0.9144f+15)
			{
				// In hunt mode each outcome sets the hit type, marks the shot, moves the challenge
				// timeout to 7 below its limit and asks for scoring.
				if(HuntChallenge.HuntActiveFlag>0)
				{
					//score outputs
					HuntChallenge.gHitType = 0;
					HuntChallenge.hasShotFlag = 1;
					HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
					writeScore.totalMiss++;
					writeScore.hitScore = 0;
					HuntChallenge.calculateScore = 1;
				}
				debugText.debugState = 6;
				pShootFlag = 2;
			}
			else if(pVelocity<1250.0f)
			{
				// The shot also ends as a miss once speed drops below 1250, with debug state 7.
				if(HuntChallenge.HuntActiveFlag>0)
				{
					//score outputs
					HuntChallenge.gHitType = 0;
					HuntChallenge.hasShotFlag = 1;
					HuntChallenge.timeOutChallenge = HuntChallenge.timeOutLimit - 7;
					writeScore.totalMiss++;
					writeScore.hitScore = 0;
					HuntChallenge.calculateScore = 1;
				}
				debugText.debugState = 7;
				pShootFlag = 2;
			}
		}
		// This runs in the frame a hit was recorded. It uses hit from the last linecast and this
		// frame's velocity and flight time.
		if(calcInspectHitDebug == 1)
		{
			inspectVelocityStart = pStartVelocity;
			inspectVelocity = pVelocity;
			// Differences in metres times 39.37008 give inches.
			inspectDrop = (lineOfSightPos.transform.position.y - hit.point.y)*39.37008f;
			inspectDrift = windageToMeter*39.37008f;
			inspectFlightTime = pFlyTime;
			// The animal's sideways movement during flight is its speed times the sine of the
			// direction in radians times the flight time.
			inspectWalkDrift = animal.WalkSpeed*Mathf.Sin(variables.bCalcDir * Mathf.PI / 180)*pFlyTime*39.37008f;
			inspectEnergy = pWeight*inspectVelocity*inspectVelocity/450240;
			inspectEnergyStart = pWeight*inspectVelocityStart*inspectVelocityStart/450240;
			// Energy scales with speed squared, so the loss is 100*(1-(v/v0)^2). A start of 2800
			// slowing to 1400 loses 75%.
			inspectEnergyLoss = 100-inspectEnergy/inspectEnergyStart*100;
			// At 1300 or above with more than 70% lost the note is 2, below 1300 it is 1, and
			// otherwise the note is left as it was.
			if(inspectVelocity>=1300 && inspectEnergyLoss>70)
				debugText.debugNoteState = 2;
			if(inspectVelocity<1300)
				debugText.debugNoteState = 1;
			calcInspectHitDebug = 0;
		}
		// This runs one frame after a shot ends. It restores the time scale, moves the bullet to z
		// -20, and resets the flag to 0 so it happens only once.
		if(pShootFlag == 2)
		{
			//show hit animation state
			Time.timeScale = 1f;
			logics.actionState = 8;
			bulletObj.transform.position = new Vector3(bulletObj.transform.position.x,bulletObj.transform.position.y,-20);
			// The ray positions lose their z, so the next shot's first segment starts from z 0
			// rather than where this shot stopped.
			rayPos2.z = 0;
			rayPos1.z = 0;
			pShootFlag = 0;
		}
		//custom wake times
		if(wakeUpCounter>=1)
		{
			// The counter starts at 1, so it reaches 8 after 7 game seconds, and then the animal
			// is set up again.
			wakeUpCounter = wakeUpCounter + Time.deltaTime;
			if(wakeUpCounter>=8)
			{
				animal.setupAnimal = 1;
				wakeUpCounter = 0;
			}
		}
	}
}

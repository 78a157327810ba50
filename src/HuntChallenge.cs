/*
 * Runs a timed hunt challenge: a launch request saves the current simulator settings, seeds
 * Unity's random generator from the day and a saved counter, and randomises animal, distance,
 * direction, wind, scenery and light for the round. Each frame it counts the challenge clock up to
 * timeOutLimit. When time runs out it scores the round into a ten-slot history and restores the
 * saved settings. It works with ShootingHud, animal, logics, variables and the other classes only
 * through their static fields, so a launch runs on the first Update after
 * ShootingHud.switchToHuntFlag becomes 1.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

//--------------------------- variables ---------------------------
[System.Serializable]
public class HuntChallenge : MonoBehaviour
{
	private int animalWas = 0;
	private int distWas = 0;
	private int dirWas = 0;
	private int vAngleWas = 0;
	private float speedWas = 0;
	private int windWas = 0;
	private float lightWas = 0.0f;
	private float environmentWas = 0.0f;
	private int unsteadyWas = 3;
	/// <summary>
	/// Challenge clock in seconds; 0 means no timer is running, and launch sets it to 0.1 so the
	/// positive check below starts counting.
	/// </summary>
	[System.NonSerialized] public static float timeOutChallenge = 0.0f;
	/// <summary>
	/// 0 idle, 1 while a challenge runs, 2 once time is up, which scores and restores in the same
	/// frame and then returns to 0.
	/// </summary>
	[System.NonSerialized] public static int HuntActiveFlag = 0;
	[System.NonSerialized] public static int hasShotFlag = 0;
	public int challengeEndedFlag = 0;
	[System.NonSerialized] public static float timeOutLimit = 90.0f;
	private float timeHour = 0.0f;
	private int ChallengeIncr = 1;
	[System.NonSerialized] public static int calculateScore = 0;
	[System.NonSerialized] public static int potensialScore = 0;
	[System.NonSerialized] public static float curScr01 = 0.0f;
	[System.NonSerialized] public static float curScr02 = 0.0f;
	[System.NonSerialized] public static float curScr03 = 0.0f;
	[System.NonSerialized] public static float curScr04 = 0.0f;
	[System.NonSerialized] public static float curScr05 = 0.0f;
	[System.NonSerialized] public static float curScr06 = 0.0f;
	[System.NonSerialized] public static float curScr07 = 0.0f;
	[System.NonSerialized] public static float curScr08 = 0.0f;
	[System.NonSerialized] public static float curScr09 = 0.0f;
	[System.NonSerialized] public static float curScr10 = 0.0f;
	[System.NonSerialized] public static float gTimer = 0.0f;
	[System.NonSerialized] public static float gSumCurrent = 0.0f;
	[System.NonSerialized] public static float gSumAccum = 0.0f;
	[System.NonSerialized] public static float gSumBest = 0.0f;
	[System.NonSerialized] public static float gHitType = 0.0f;
	[System.NonSerialized] public static string randDistObfusc = "";
	public float bcPerf = 0.0f;

	public void Start () {}

	public void Update () {

		//-- hunt / challenge launch ~~~
		if(ShootingHud.switchToHuntFlag == 1) {
			if(ShootingHud.huntModeFlag == 1) {
				
				gHitType = 0;
				logics.mainState = 3;
				debugText.debugState = 9;
				
				//-- logging relational data ~~~
				animalWas = animal.activeAnimal;
				distWas = (int)(ShootingHud.bGuiDist/ShootingHud.unitMtrYrd);
				dirWas = (int)ShootingHud.bGuiDir;
				vAngleWas = (int)ShootingHud.bGuiVertAngle;
				speedWas = animal.WalkSpeed;
				windWas = (int)(ShootingHud.bGuiWind/ShootingHud.unitMsMph);
				lightWas = variables.envLight;
				environmentWas = environment.envTexSelectorWas;
				unsteadyWas = variables.activeUnsteadyType;
				timeOutChallenge = 0.1f;
				timeHour = DateTime.Now.Hour;
				
				// Launch counter kept in PlayerPrefs, read with the current value as fallback,
				// bumped and saved; the seed below is DayOfYear*100 plus this counter, e.g. day 45
				// and counter 7 give 4507, so the same day and counter reproduce the same round.
				ChallengeIncr = PlayerPrefs.GetInt("logChallengeIncr", ChallengeIncr);
				ChallengeIncr ++;
				PlayerPrefs.SetInt("logChallengeIncr", ChallengeIncr);
				
				//-- this creates more challenge entries.. ~~~
				writeScore.totalEntries ++;
				PlayerPrefs.SetInt("savedTotalEntries", writeScore.totalEntries);

				//-- create seed ~~~
				Random.seed = (DateTime.Now.DayOfYear * 100) + ChallengeIncr;
				
				//-- random animal and distance ~~~
				animal.animalSelect = Random.Range(2, 8);
				// Range(2, 8) yields 2 to 7 because the integer maximum is exclusive, so exactly
				// one line fires, e.g. animal 3 draws 200 to 299 before dividing by unitMtrYrd.
				if(animal.animalSelect == 2) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(150,300) / ShootingHud.unitMtrYrd);}
				if(animal.animalSelect == 3) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(200,300) / ShootingHud.unitMtrYrd);}
				if(animal.animalSelect == 4) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(250,350) / ShootingHud.unitMtrYrd);}
				if(animal.animalSelect == 5) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(200,350) / ShootingHud.unitMtrYrd);}
				if(animal.animalSelect == 6) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(250,400) / ShootingHud.unitMtrYrd);}
				if(animal.animalSelect == 7) {ShootingHud.bGuiDist = Mathf.Abs(Random.Range(300,450) / ShootingHud.unitMtrYrd);}
				
				//-- random direction, incline and walk ~~~
				ShootingHud.bGuiDir = Random.Range(60, 300);
				ShootingHud.bGuiVertAngle = 0;
				randomAnim.randomDirValue = Random.Range(60, 300);
				
				//-- random environment ~~~
				environment.envTexSelector = Random.Range(1, 4);
				envBushCircle.treeCullState = 1;
				
				//-- random wind and unsteady ~~~
				variables.setUnsteadyFlag = 3;
				// Wind is a whole value from -6 to 7 scaled by unitMsMph; the sign reaches the HUD
				// while the score uses its absolute value.
				randomAnim.fixedWind = Random.Range(-6, 8) * ShootingHud.unitMsMph;
				ShootingHud.bGuiWind = randomAnim.fixedWind;
					
				//-- random light ~~~
				if(timeHour <= 1 || timeHour >= 23) {
					// Hours 23 to 1 give 0.35-0.5, 2 to 7 and 19 to 22 give 0.5-0.8, and 8 to 18
					// give full light, so each hour 0-23 hits one branch.
					variables.envLight = Random.Range(0.35f, 0.5f);
				} else if(timeHour >= 8 && timeHour <= 18) {
					variables.envLight = 1;
				} else if(timeHour >= 2 && timeHour <= 7) {
					variables.envLight = Random.Range(0.5f, 0.8f);
				} else if(timeHour >= 19 && timeHour <= 22) {
					variables.envLight = Random.Range(0.5f, 0.8f);
				}
				
				RenderSettings.ambientLight = new Color(variables.envLight, variables.envLight, variables.envLight);
				ShootingHud.lowlightRenderSwitch = 1;
				
				//-- create randDistObfusc ~~~
				if(ShootingHud.bGuiDist <= 149) { randDistObfusc = "100-150"; }
					else if(ShootingHud.bGuiDist >= 150 && ShootingHud.bGuiDist <= 199) { randDistObfusc = "150-200";}
						else if(ShootingHud.bGuiDist >= 200 && ShootingHud.bGuiDist <= 249) { randDistObfusc = "200-250"; }
							else if(ShootingHud.bGuiDist >= 250 && ShootingHud.bGuiDist <= 299) { randDistObfusc = "250-300"; }
								else if(ShootingHud.bGuiDist >= 300 && ShootingHud.bGuiDist <= 349) { randDistObfusc = "300-350"; }
									else if(ShootingHud.bGuiDist >= 350 && ShootingHud.bGuiDist <= 450) { randDistObfusc = "350-450"; }
									
				//-- create potensialScore ~~~
				potensialScore = (int)((ShootingHud.bGuiDist + animal.animalTypeScore + 200 - 200 * variables.envLight + Mathf.Abs(ShootingHud.bGuiWind * 50))*3);
				// Above, the distance is put into a 50-wide label (260 gives "250-300") and the
				// potential score triples distance, animalTypeScore, a light term 200-200*envLight
				// and |wind|*50; light 0.5 and wind 2 each add 100, so 600 after tripling.
				HuntActiveFlag = 1;
			} // huntModeFlag ends...
		
		// These requests run whenever a switch is asked for, even if huntModeFlag is not 1;
		// clearing switchToHuntFlag makes the launch happen once.
		ShootingHud.calcVars = 1;
		animal.setupAnimal = 1;
		logics.envRenderCheck = 1;
		
		ShootingHud.switchToHuntFlag = 0;
		} // switchToHuntFlag ends...
		//-- hunt / challenge timer ~~~
		// The time left when the shot is taken is kept for the time part of the score.
		if(HuntActiveFlag == 1 && hasShotFlag == 0) { gTimer = timeOutLimit - timeOutChallenge; }
		
		// Counts up only after launch made it positive; the HUD shows remaining seconds rounded,
		// e.g. 90 - 30.4 shows 60.
		if(timeOutChallenge > 0) {
			timeOutChallenge += Time.deltaTime;
		
			ShootingHud.huntText = "Skip or\n wait " + Mathf.RoundToInt(timeOutLimit - timeOutChallenge) + "s";
			// Past the limit the hunt mode is turned off and state 2 lets the end block below run
			// in this same frame.
			if(timeOutChallenge > timeOutLimit) {
				ShootingHud.huntModeFlag = 0;
				HuntActiveFlag = 2;
			}
		}
		//-- hunt / challenge end ~~~
		if(HuntActiveFlag == 2) {
			//-- perfObfus ~~~
			bcPerf = 1800 / pRetard.pStartVelocity / pRetard.bCoef;
			
			// bcPerf is 1800 over start velocity and bCoef; the score is gHitType times (twice the
			// seconds left plus distance times bcPerf), e.g. 1, 60 s, 300 and 2 give 120 + 600 =
			// 720, and since launch resets gHitType to 0, a round where it stays 0 scores 0.
			gSumCurrent = gHitType * (gTimer * 2) + gHitType * (ShootingHud.bGuiDist * bcPerf);
			// Shifting from the oldest slot down copies each value before it is overwritten.
			curScr10 = curScr09;
			curScr09 = curScr08;
			curScr08 = curScr07;
			curScr07 = curScr06;
			curScr06 = curScr05;
			curScr05 = curScr04;
			curScr04 = curScr03;
			curScr03 = curScr02;
			curScr02 = curScr01;
			curScr01 = gSumCurrent;
			
			gSumAccum = curScr01 + curScr02 + curScr03 + curScr04 + curScr05 + curScr06 + curScr07 + curScr08 + curScr09 + curScr10;
								if (gSumAccum > gSumBest)
								{
									PlayerPrefs.SetFloat("savedHighScore", gSumAccum);
									gSumBest = gSumAccum;
								}
			gTimer = 0;
			debugText.debugState = 11;
			ShootingHud.bGuiDist = distWas*ShootingHud.unitMtrYrd;
			ShootingHud.bGuiDir = dirWas;
			ShootingHud.bGuiVertAngle = vAngleWas;
			animal.WalkSpeed = speedWas;
			ShootingHud.bGuiWind = windWas*ShootingHud.unitMsMph;
			variables.envLight = lightWas;
			envBushCircle.treeCullState = -1;
			animal.animalSelect = animalWas;
			animal.setupAnimal = 1;
			environment.envTexSelector = (int)environmentWas;
			variables.setUnsteadyFlag = unsteadyWas;

			RenderSettings.ambientLight = new Color(variables.envLight, variables.envLight, variables.envLight);
			ShootingHud.lowlightRenderSwitch = 1;

			hasShotFlag = 0;
			timeOutChallenge = 0;
			ShootingHud.huntText = "Hunt \nchallenge";
			logics.mainState = 0;
			challengeEndedFlag = 0;
			logics.envRenderCheck = 1;
			ShootingHud.activeMenuPos = ShootingHud.screenW;
			ShootingHud.calcVars = 1;
			HuntActiveFlag = 0;
		}
	}
}

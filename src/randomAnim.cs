/*
 * In hunt mode, this randomly drifts the animal's walk speed, the HUD direction and the HUD wind
 * toward new targets. Each of the three has its own timer. When a timer expires it picks a new
 * target and a new interval, and the per-frame code eases the value toward that target.
 */
using UnityEngine;

[System.Serializable]
public class randomAnim : MonoBehaviour {

	float timerSpeedTarget = 1;
	int randomSpeedSelect;
	public float randomSpeedValue;
	float timerSpeed;
	float lerpTime;
	float oldSpeed;
	
	float timerDirTarget = 1;
	[System.NonSerialized]
	public static float randomDirValue = 130;
	float timerDir;
	[System.NonSerialized]
	public static float fixedWind;
	float timerWindTarget = 1;
	float randomWindValue;
	float timerWind;
	
	public void Update ()
	{
		if(ShootingHud.huntModeFlag == 1)
		{
			timerSpeed = timerSpeed + Time.deltaTime;
			if(timerSpeed > timerSpeedTarget)
			{
				// Integer Random.Range leaves out its maximum, so intervals run from 3 to 9
				// seconds. Selections 0 to 9 give a 70% chance of standing still and 10% each for
				// 0.3, 0.5 and 0.7.
				timerSpeedTarget = Random.Range(3,10);
				randomSpeedSelect = Random.Range(0,10);
				if(randomSpeedSelect <= 6)
				{
					randomSpeedValue = 0;
				}
				else if(randomSpeedSelect == 7)
				{
					randomSpeedValue = 0.3f;
				}
				else if(randomSpeedSelect == 8)
				{
					randomSpeedValue = 0.5f;
				}
				else if(randomSpeedSelect == 9)
				{
					randomSpeedValue = 0.7f;
				}
				timerSpeed = 0;
			}
			if(Mathf.Abs(animal.WalkSpeed - randomSpeedValue) != 0) 
			{
				// lerpTime grows from 0 and Lerp clamps it at 1, so the speed lands exactly on its
				// target after about a second, which then resets oldSpeed.
				lerpTime = lerpTime + Time.deltaTime;
				animal.WalkSpeed = Mathf.Lerp(oldSpeed,randomSpeedValue,lerpTime);
			}
			else
			{
				oldSpeed = animal.WalkSpeed;
				lerpTime = 0;
			}
			timerDir = timerDir + Time.deltaTime;
			if(timerDir > timerDirTarget)
			{
				timerDirTarget = Random.Range(0,5);
				randomDirValue = Random.Range(60,300);
				timerDir = 0;
			}
			if(animal.WalkSpeed>0.1f && animal.isAlive == 1)
			{
				if(ShootingHud.bGuiDir>randomDirValue)
					ShootingHud.bGuiDir = ShootingHud.bGuiDir - Time.deltaTime*7;
				if(ShootingHud.bGuiDir<randomDirValue)
					ShootingHud.bGuiDir = ShootingHud.bGuiDir + Time.deltaTime*7;
			}
			timerWind = timerWind + Time.deltaTime;
			if(timerWind > timerWindTarget)
			{
				timerWindTarget = Random.Range(1,4);
				// Wind wanders up to ±2 around fixedWind. The comparison is done in display units
				// (bGuiWind), with a 0.05 dead band so it does not jitter.
				randomWindValue = fixedWind + Random.Range(-2f,2f);
				timerWind = 0;
			}
			if(Mathf.Abs(ShootingHud.bGuiWind - randomWindValue)>=0.05f)
			{
				if(ShootingHud.bGuiWind>randomWindValue)
					ShootingHud.bGuiWind = ShootingHud.bGuiWind - (Time.deltaTime/10);
				if(ShootingHud.bGuiWind<randomWindValue)
					ShootingHud.bGuiWind = ShootingHud.bGuiWind + (Time.deltaTime/10);
			}
		}
	}	
}

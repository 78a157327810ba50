/*
 * Turns pointer input into camera look, menu list scrolling and inspect-model rotation each frame,
 * then layers scope zoom, recoil, breathing sway and angle clamps on top. Update uses touch
 * handling on Android and iPhone and mouse handling elsewhere. Both measure drag distance from a
 * stored start point in currentMousePosition. They read screen layout, menu state and list scroll
 * positions from static fields on ShootingHud, game state from logics and sway settings from
 * variables. Recoil starts when logics.recoilFlag is set and this code clears the flag when the
 * kick ends; the order is look input, angle snapshots, recoil, field of view, sway, then clamps.
 */
using UnityEngine;
using System;

[System.Serializable()]
public class navigation : MonoBehaviour
{
	/// <summary>
	/// Start point of the current drag; touch look, mouse look and every menu list measure their
	/// offset from it, so they all share one anchor.
	/// </summary>
	public Vector2 currentMousePosition;
	public Camera FpsCamera;
	public Camera VitalCamera;
	public Camera InspectCamera;
	public GameObject inspectParent;
	public GameObject gunObj;
	/// <summary>
	/// Euler angles read back each frame for the clamp checks; Unity reports them in the 0 to 360
	/// range.
	/// </summary>
	private float camRotX;
	private float camRotY;
	private float inspectCamRotX;
	private float inspectCamRotY;
	/// <summary>
	/// Scroll position of each list when the drag began, so the list's new position is this value
	/// plus the pointer's vertical travel since then.
	/// </summary>
	private Vector2 scrollPosOld;
	private Vector2 scrollPosOldAnimal;
	private Vector2 scrollPosOldLandscape;
	private Vector2 scrollPosOldReticle;
	[System.NonSerialized()]
	public static float scrollDist;
	[System.NonSerialized()]
	public static float zoomRate = 2.5f;
	/// <summary>
	/// Yaw half-width in degrees: the FPS camera's local y is kept within 1 degree either side of
	/// zero.
	/// </summary>
	private float camRotLimit = 1;
	/// <summary>
	/// Pitch limits in degrees; Down applies to angles from 0 to 180 and Up to angles from 180 to
	/// 360, so pitch stays within 1.5 degrees either way.
	/// </summary>
	private float camRotLimitDown = 1.5f;
	private float camRotLimitUp = 1.5f;
	private float maxScopeFOV = 50;
	/// <summary>
	/// Recoil state: the timer drives a sine, the fader scales it down from 1, and their product is
	/// an offset added to the scoped field of view.
	/// </summary>
	private float recoilTimer;
	private float sinusFader = 1;
	private float recoilMagnitude;
	private float initPinchDist;
	private Vector2 initPinchPos1;
	private Vector2 initPinchPos2;
	/// <summary>
	/// Multiplied by zoomRate to give the scoped FOV; with these values 1 × 2.5 = 2.5 degrees.
	/// </summary>
	private float initPinchFov = 1;
	private float zoomPinchDist = 3;
	public string debugGyro = "attitude";

	/// <summary>
	/// Runs once per frame; the look rotation below uses the field of view set on the previous
	/// frame, because the FOV block comes later.
	/// </summary>
	void  Update ()
	{
		// Touch path: only single-finger input counts, and touches below ShootingHud.buttonHeigth
		// are left to the button row.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// For each open menu, a drag over its list area moves only that list's y scroll; menus
			// 3, 1 and 4 use the left half of the screen.
			if(ShootingHud.menuFlag>0){
			if(ShootingHud.menuFlag==3 && Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
			if(!(Input.GetTouch(0).position.x>ShootingHud.screenW/2))
			{
				// On touch-down both the anchor and the list's base position are captured, so
				// later frames scroll by total travel, not per-frame movement; e.g. base y 40 and
				// a finger 120 px above its start gives y 160.
				if(Input.GetTouch(0).phase==TouchPhase.Began)
				{
					currentMousePosition=Input.GetTouch(0).position;
					scrollPosOld=ShootingHud.scrollPosition;
				}
				
				if(Input.GetTouch(0).position.y!=currentMousePosition.y)
					ShootingHud.scrollPosition=new Vector2(ShootingHud.scrollPosition.x,scrollPosOld.y+(Input.GetTouch(0).position.y-currentMousePosition.y));
			}
			if(ShootingHud.menuFlag==1 && Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
			if(!(Input.GetTouch(0).position.x>ShootingHud.screenW/2))
			{
				if(Input.GetTouch(0).phase==TouchPhase.Began)
				{
					currentMousePosition=Input.GetTouch(0).position;
					scrollPosOldAnimal=ShootingHud.scrollPosAnimal;
				}
				
				if(Input.GetTouch(0).position.y!=currentMousePosition.y)
					ShootingHud.scrollPosAnimal=new Vector2(ShootingHud.scrollPosAnimal.x,scrollPosOldAnimal.y+(Input.GetTouch(0).position.y-currentMousePosition.y));
			}
			// Menu 5's list is reached through the middle third of the screen width instead of the
			// left half.
			if(ShootingHud.menuFlag==5 && Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
			if(!(Input.GetTouch(0).position.x<ShootingHud.screenW/3))
			if(!(Input.GetTouch(0).position.x>ShootingHud.screenW/3*2))
			{
				if(Input.GetTouch(0).phase==TouchPhase.Began)
				{
					currentMousePosition=Input.GetTouch(0).position;
					scrollPosOldLandscape=ShootingHud.scrollPosLandscape;
				}
				
				if(Input.GetTouch(0).position.y!=currentMousePosition.y)
					ShootingHud.scrollPosLandscape=new Vector2(ShootingHud.scrollPosLandscape.x,scrollPosOldLandscape.y+(Input.GetTouch(0).position.y-currentMousePosition.y));
			}
			if(ShootingHud.menuFlag==4 && Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
			if(!(Input.GetTouch(0).position.x>ShootingHud.screenW/2))
			{
				if(Input.GetTouch(0).phase==TouchPhase.Began)
				{
					currentMousePosition=Input.GetTouch(0).position;
					scrollPosOldReticle=ShootingHud.scrollPosReticle;
				}
				
				if(Input.GetTouch(0).position.y!=currentMousePosition.y)
					ShootingHud.scrollPosReticle=new Vector2(ShootingHud.scrollPosReticle.x,scrollPosOldReticle.y+(Input.GetTouch(0).position.y-currentMousePosition.y));
			}

			}//ShootingHud.menuFlag
			
			//--*** TOUCH CAMERA LOOK ***--
			if(ShootingHud.menuFlag==0 && logics.mainState!=2)
			if(Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
			{
				// The anchor is set only on touch-down, so holding a finger still away from it
				// keeps turning the camera, like a joystick.
				if(Input.GetTouch(0).phase==TouchPhase.Began)currentMousePosition=Input.GetTouch(0).position;
				
				// Drags that began in the right-hand button column, ShootingHud.buttonWidth wide,
				// do not turn the camera.
				if(!(currentMousePosition.x>ShootingHud.screenW  - ShootingHud.buttonWidth))
				{
					
				// Turn per frame is offset × deltaTime / screenW × 10 × FOV / 30, so a narrower
				// zoom turns more slowly: a 100 px offset on a 1000 px screen at 0.02 s gives
				// 0.02° at FOV 30 but about 0.0017° at FOV 2.5. Moving the finger up lowers x,
				// tilting the view up.
				if(Input.GetTouch(0).position.y!=currentMousePosition.y)FpsCamera.transform.localRotation = Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x 
					 -(Input.GetTouch(0).position.y-currentMousePosition.y)
					 *Time.deltaTime/ShootingHud.screenW*10/(30/FpsCamera.fieldOfView)
					 ,FpsCamera.transform.localRotation.eulerAngles.y 
					,FpsCamera.transform.localRotation.eulerAngles.z);
				
				if(Input.GetTouch(0).position.x!=currentMousePosition.x)FpsCamera.transform.localRotation = Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x 
					,FpsCamera.transform.localRotation.eulerAngles.y
					+(Input.GetTouch(0).position.x-currentMousePosition.x)
					 *Time.deltaTime/ShootingHud.screenW*10/(30/FpsCamera.fieldOfView)
					,FpsCamera.transform.localRotation.eulerAngles.z);
				
				}
				
			}//ShootingHud.menuFlag
			
			// In inspect state the same offset turns inspectParent instead, at offset × deltaTime
			// / screenW × 200 with no FOV scaling, and this runs whatever menuFlag is.
			if(logics.mainState==2 && Input.touchCount == 1)
			if(!(Input.GetTouch(0).position.y<ShootingHud.buttonHeigth))
				{
				if(Input.GetTouch(0).phase==TouchPhase.Began)currentMousePosition=Input.GetTouch(0).position;
				
					if(Input.GetTouch(0).position.y!=currentMousePosition.y)inspectParent.transform.localRotation = Quaternion.Euler(inspectParent.transform.localRotation.eulerAngles.x 
					-(Input.GetTouch(0).position.y-currentMousePosition.y)
					 *Time.deltaTime/ShootingHud.screenW*200
					 ,inspectParent.transform.localRotation.eulerAngles.y 
					,inspectParent.transform.localRotation.eulerAngles.z);
				
					if(Input.GetTouch(0).position.x!=currentMousePosition.x)inspectParent.transform.localRotation = Quaternion.Euler(inspectParent.transform.localRotation.eulerAngles.x 
					,inspectParent.transform.localRotation.eulerAngles.y
				+(Input.GetTouch(0).position.x-currentMousePosition.x)
					 *Time.deltaTime/ShootingHud.screenW*200
					,inspectParent.transform.localRotation.eulerAngles.z);
				
				}
		}//andriod touchscreens  
		
		
		
		//--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****
		
		//===============================================
		//--*** CAMERA LOOK - MOUSE ***--
		//===============================================
		else if(!(Input.mousePosition.y<ShootingHud.buttonHeigth))
		{
			
			// While the button is up, the anchor and every list's base follow the pointer, so a
			// press starts with zero offset and the offset grows from the press point.
			if(!Input.GetMouseButton(0))
			{
				currentMousePosition=Input.mousePosition;
				scrollPosOld=ShootingHud.scrollPosition;
				scrollPosOldAnimal=ShootingHud.scrollPosAnimal;
				scrollPosOldLandscape=ShootingHud.scrollPosLandscape;
				scrollPosOldReticle=ShootingHud.scrollPosReticle;
			}
			
			// With the button up the offset is zero, so each list is written back unchanged; only
			// a held drag moves it.
			if(ShootingHud.menuFlag>0){
			if(ShootingHud.menuFlag==3)
			if(!(Input.mousePosition.x>=ShootingHud.screenW/2))
				ShootingHud.scrollPosition=new Vector2(ShootingHud.scrollPosition.x,scrollPosOld.y+(Input.mousePosition.y-currentMousePosition.y));
			if(ShootingHud.menuFlag==1)
			if(!(Input.mousePosition.x>=ShootingHud.screenW/2))
				ShootingHud.scrollPosAnimal=new Vector2(ShootingHud.scrollPosAnimal.x,scrollPosOldAnimal.y+(Input.mousePosition.y-currentMousePosition.y));
			// The right half scrolls the landscape list in its own menu.
			if(ShootingHud.menuFlag==5)
			if(!(Input.mousePosition.x<=ShootingHud.screenW/2))
				ShootingHud.scrollPosLandscape=new Vector2(ShootingHud.scrollPosLandscape.x,scrollPosOldLandscape.y+(Input.mousePosition.y-currentMousePosition.y));
			if(ShootingHud.menuFlag==4)
			if(!(Input.mousePosition.x>=ShootingHud.screenW/2))
				ShootingHud.scrollPosReticle=new Vector2(ShootingHud.scrollPosReticle.x,scrollPosOldReticle.y+(Input.mousePosition.y-currentMousePosition.y));
			}
			
			// As on touch, the offset from the press point keeps turning the camera while the
			// button is held; unlike the touch path, this does not check logics.mainState.
			if(ShootingHud.menuFlag==0 && Input.GetMouseButton(0))
			if(!(currentMousePosition.x>=ShootingHud.screenW  - ShootingHud.buttonWidth))
			{
					
					if(Input.mousePosition.y!=currentMousePosition.y)
					FpsCamera.transform.localRotation = Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x 
					-(Input.mousePosition.y-currentMousePosition.y)
					*Time.deltaTime/ShootingHud.screenW*10/(30/FpsCamera.fieldOfView)
					,FpsCamera.transform.localRotation.eulerAngles.y 
					,FpsCamera.transform.localRotation.eulerAngles.z);
					
					if(Input.mousePosition.x!=currentMousePosition.x)
					FpsCamera.transform.localRotation = Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x 
					,FpsCamera.transform.localRotation.eulerAngles.y
					+(Input.mousePosition.x-currentMousePosition.x)
					*Time.deltaTime/ShootingHud.screenW*10/(30/FpsCamera.fieldOfView)
					,FpsCamera.transform.localRotation.eulerAngles.z);
				
			}
			
			// Mouse inspect rotation also ignores drags that began in the right button column,
			// which the touch version does not check.
			if(logics.mainState==2 && Input.GetMouseButton(0))
			if(!(currentMousePosition.x>=ShootingHud.screenW  - ShootingHud.buttonWidth))
				{
				
					if(Input.mousePosition.y!=currentMousePosition.y)
					inspectParent.transform.localRotation = Quaternion.Euler(inspectParent.transform.localRotation.eulerAngles.x 
					-(Input.mousePosition.y-currentMousePosition.y)
					*Time.deltaTime/ShootingHud.screenW*200
					,inspectParent.transform.localRotation.eulerAngles.y 
					,inspectParent.transform.localRotation.eulerAngles.z);
				
					if(Input.mousePosition.x!=currentMousePosition.x)
					inspectParent.transform.localRotation = Quaternion.Euler(inspectParent.transform.localRotation.eulerAngles.x 
					,inspectParent.transform.localRotation.eulerAngles.y
					+(Input.mousePosition.x-currentMousePosition.x)
					*Time.deltaTime/ShootingHud.screenW*200
					,inspectParent.transform.localRotation.eulerAngles.z);
				
				}
			
		}//win editor / mouse
		//--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****--******--*****
		//===================================================
		
		//--Cam look limits-- rx,y -><- 0-90, 91-270, 271-360,
		camRotX= FpsCamera.transform.localRotation.eulerAngles.x;
		// The clamp checks below use these values, read before recoil, sway and clamping, so sway
		// added this frame can pass a limit until the next frame's check.
		camRotY=FpsCamera.transform.localRotation.eulerAngles.y;
		
		inspectCamRotX=inspectParent.transform.localRotation.eulerAngles.x;
		
		//--Gun recoil--
		if(logics.recoilFlag==1)
		{
			// The timer advances 50 units per second and the fader drops 5 per second, so the kick
			// ends after 10/50 = 0.2 s with the fader near 0; halfway, at timer 5 and fader 0.5,
			// the offset is sin(5) × 0.5 / 5 ≈ -0.096.
			recoilTimer+=Time.deltaTime*50;
			sinusFader-=Time.deltaTime*5;
			recoilMagnitude=(Mathf.Sin(recoilTimer))*sinusFader/5;
			
			// Resetting all three values and clearing logics.recoilFlag readies the next shot and
			// returns the offset to 0.
			if(recoilTimer>10){recoilTimer=0;sinusFader=1;recoilMagnitude=0;logics.recoilFlag=0;}
		}
		
		//--Cams FOV-- 
		if(logics.actionState==5 || logics.actionState==7 || logics.actionState==6 || logics.actionState==8)
		{
			// Action states 5 to 8 use the scoped view. The base FOV is clamped to 0.625–2.5
			// degrees, and the recoil offset is added after the clamp, so it can briefly go
			// outside that range.
			FpsCamera.fieldOfView=initPinchFov*zoomRate;
			
			FpsCamera.fieldOfView=Mathf.Clamp(FpsCamera.fieldOfView, 2.5f/4, 2.5f)+recoilMagnitude;
			// The vital camera copies the scoped FOV so both views match; outside these states
			// only the FPS camera is reset, to ShootingHud.maxFOV.
			VitalCamera.fieldOfView=FpsCamera.fieldOfView;
		}else FpsCamera.fieldOfView=ShootingHud.maxFOV;
		
		//--########## BREATH, UNSTEADY AIMING HAND SHAKING ################
		if(logics.actionState==5)
		{
		// In action state 5 two sines per axis are subtracted from pitch and yaw; each amplitude
		// value is a divisor, so a larger value gives a smaller sway.
		FpsCamera.transform.localRotation = Quaternion.Euler(
			FpsCamera.transform.localRotation.eulerAngles.x 
			-(Mathf.Sin(Time.time*variables.breathFreq)/variables.breathAmpl
			+Mathf.Sin(Time.time*variables.unsteadyFreq)/variables.unsteadyAmpl
			),
			FpsCamera.transform.localRotation.eulerAngles.y
			,FpsCamera.transform.localRotation.eulerAngles.z);
		
		FpsCamera.transform.localRotation = Quaternion.Euler(
			FpsCamera.transform.localRotation.eulerAngles.x ,
			FpsCamera.transform.localRotation.eulerAngles.y
			-(Mathf.Sin(Time.time*variables.muscleFreq)/variables.muscleAmpl
			+Mathf.Sin(Time.time*variables.unsteadyFreq2)/variables.unsteadyAmpl2
			),
			FpsCamera.transform.localRotation.eulerAngles.z);
		}
		else if(logics.actionState==1)
		{
		// In action state 1 the gun sways, not the camera: each frame subtracts up to 1/300 degree
		// on x at 2 rad/s and 1/400 degree on y at 3 rad/s from its current angles.
		gunObj.transform.localRotation = Quaternion.Euler(
			gunObj.transform.localRotation.eulerAngles.x 
			-Mathf.Sin(Time.time*2)/300,
			gunObj.transform.localRotation.eulerAngles.y
			,gunObj.transform.localRotation.eulerAngles.z);
		
		gunObj.transform.localRotation = Quaternion.Euler(
			gunObj.transform.localRotation.eulerAngles.x ,
			gunObj.transform.localRotation.eulerAngles.y
			-Mathf.Sin(Time.time*3)/400
			,gunObj.transform.localRotation.eulerAngles.z);
		}
		//################----------###################---------###############
		
		//--Clamps--
		//-rotation.x
		if(!(camRotX>=180))//camRotX:0-90
		{
			//--camRotX 0 + Offset--
			if(!(camRotX<=0+camRotLimitDown)){
			// Angles below 180 are downward pitch; any value past 1.5 is snapped to exactly
			// camRotLimitDown, keeping yaw and roll.
			FpsCamera.transform.localRotation=Quaternion.Euler(camRotLimitDown,
			FpsCamera.transform.localRotation.eulerAngles.y,
			FpsCamera.transform.localRotation.eulerAngles.z);}
		}//camRotX 0-90
		else{//camRotX 360 - Offset
			// Angles of 180 or more are upward pitch; e.g. 350 is below 358.5 and becomes 358.5,
			// which is 1.5 degrees up.
			if(!(camRotX>=360-camRotLimitUp)){
				FpsCamera.transform.localRotation=Quaternion.Euler(360-camRotLimitUp,
				FpsCamera.transform.localRotation.eulerAngles.y,
				FpsCamera.transform.localRotation.eulerAngles.z);}
		}
		//-rotation.y
		if(!(camRotY>=180))//camRotY:0-90
		{
			//--camRotY 0 + Offset--
			if(!(camRotY<=0+camRotLimit)){
			// Yaw uses the same scheme: values from 0 to 180 are capped at 1 and values from 180
			// to 360 are floored at 359, so a yaw of 5 becomes 1 and 300 becomes 359.
			FpsCamera.transform.localRotation=Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x,
			camRotLimit,
			FpsCamera.transform.localRotation.eulerAngles.z);}
		}//camRotY 0-90
		else
		{
			//--camRotY 360 - Offset--
			if(!(camRotY>=360-camRotLimit)){
			FpsCamera.transform.localRotation=Quaternion.Euler(FpsCamera.transform.localRotation.eulerAngles.x,
			360-camRotLimit,
			FpsCamera.transform.localRotation.eulerAngles.z);}
		}
		
		//inspect cam
		if(!(inspectCamRotX>=180))//camRotX:0-90
		{
			// The inspect model's tilt is held within 20 degrees each way: values from 20 up to
			// 180 become 20.
			if(!(inspectCamRotX<=20)){
			inspectParent.transform.localRotation=Quaternion.Euler(20,
			inspectParent.transform.localRotation.eulerAngles.y,
			inspectParent.transform.localRotation.eulerAngles.z);}	
			
		}
		if(!(inspectCamRotX<=180))
		{
			// Values above 180 and below 340 become 340; exactly 180 matches neither branch and is
			// left as it is.
			if(!(inspectCamRotX>=340))
			{inspectParent.transform.localRotation=Quaternion.Euler(340,inspectParent.transform.localRotation.eulerAngles.y,inspectParent.transform.localRotation.eulerAngles.z);}
			
		}
		
	}

}

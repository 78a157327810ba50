/*
 * Runs the gun's action state machine and the camera and render settings that go with it. While
 * mainState is 0 or 3, actionState 3, 6, 8 and 10 start the mount, shot, reload and unmount steps;
 * 4, 9 and 11 wait for the gun animation to finish, and 5 is the aimed state with the zoomed view
 * shown. Every frame it also applies incline effects when envRenderCheck is set, scales the
 * reticle from the camera's field of view and picks the vital camera.
 */
using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class logics : MonoBehaviour
{
	[System.NonSerialized] public static float milDotScale;
	[System.NonSerialized] public static float milDotMultiplier = 1.0f;
	[System.NonSerialized] public static float zoomScale;

	public GameObject gunObject;
	public GameObject reticleObject;
	public GameObject reticleMildotObject;
	public GameObject reticleParent;
	public GameObject landscapeFar;
	public GameObject landscapeZoom;
	public GameObject landscapeBush;
	public GameObject vAngleGrid;

	public AudioClip shotClip;
	public AudioClip reloadClip;
	public GUITexture apperture;
	public Camera FpsCamera;
	public Camera VitalCamera;
	public Camera InspectVitalCamera;

	[System.NonSerialized] public static int updateReticle = 1;
	private int switchCamFlag = 0;
	[System.NonSerialized] public static bool enableInput = false;
	[System.NonSerialized] public static int showReticle;
	[System.NonSerialized] public static int actionState = 1;
	[System.NonSerialized] public static int mainState = 0;
	[System.NonSerialized] public static int gunAnimState = 0;
	[System.NonSerialized] public static bool showMenu = false;
	[System.NonSerialized] public static bool showFire = false;
	[System.NonSerialized] public static bool showInspect = false;
	[System.NonSerialized] public static bool showMount = false;
	[System.NonSerialized] public static bool showHunt = false;
	[System.NonSerialized] public static bool enableMenu = false;
	[System.NonSerialized] public static bool enableFire = false;
	[System.NonSerialized] public static bool enableInspect = false;
	[System.NonSerialized] public static bool enableMount = false;
	[System.NonSerialized] public static bool enableHunt = false;
	public float timeOut = 0.0f;
	[System.NonSerialized] public static int recoilFlag = 0;
	[System.NonSerialized] public static int envRenderCheck = 0;
	[System.NonSerialized] public static bool VAngleActive = false;

	public void Start () {
		//-- dynamic screen response ~~~
		Rect inset = apperture.pixelInset;
		inset.width = ShootingHud.screenW;
		inset.height = ShootingHud.screenW;
		inset.y = -(ShootingHud.screenW - ShootingHud.screenH) / 2;
		apperture.pixelInset = inset;
		
		landscapeFar.renderer.enabled = true;
		landscapeZoom.renderer.enabled = false;
	}

	public void Update () {
		//-- detect gui changes ~~~
		if(ShootingHud.recalcGui == 1) {
			Rect inset = apperture.pixelInset;
			inset.width = ShootingHud.screenW;
			inset.height = ShootingHud.screenW;
			inset.y = -(ShootingHud.screenW - ShootingHud.screenH) / 2;
			apperture.pixelInset = inset;
			ShootingHud.recalcGui = 0;
		}
		
		//-- camera and render-state at shot ~~~
		if(switchCamFlag == 1) {
			// Flag 1 shows the zoomed landscape and reticle and pushes the near clip plane to 9;
			// flag 2 undoes this, with the plane reset where the flag is raised.
			landscapeZoom.renderer.enabled = true;
			landscapeFar.renderer.enabled = false;
			showReticle = 1;
			updateReticle = 1;
			apperture.enabled = true;
			FpsCamera.nearClipPlane = 9;
			switchCamFlag = 0;
		}
		//-- camera and render-state at gun motion ~~~
		if(switchCamFlag == 2) {
			landscapeFar.renderer.enabled = true;
			landscapeZoom.renderer.enabled = false;
			showReticle = 0;
			updateReticle = 1;
			apperture.enabled = false;
			switchCamFlag = 0;
		}
		
		//-- mainState zero or three gun states ~~~
		if(mainState == 0 || mainState == 3) {
			// Each step plays its animation or sound and moves to a waiting state, so a state is
			// acted on once even though Update runs every frame.
			if(actionState == 3) {
				gunObject.animation.Play("mount");
				ShootingHud.mountText = "UNMOUNT \nGUN";
				actionState = 4;
			}
			else if (actionState == 5) {
				timeOut = 0;
				gunAnimState = 0;
			}
			
			else if(actionState == 6) {
				audio.PlayOneShot(shotClip);
				recoilFlag = 1;
				actionState = 7;
			}
			
			else if(actionState == 8) {
				// After a shot the timer waits 1.5 s before reloading; state 5 resets it to 0 for
				// the next shot.
				timeOut += Time.deltaTime;
				if(timeOut > 1.5f) {
					gunObject.animation.Play("reload");
					audio.PlayOneShot(reloadClip);
					FpsCamera.nearClipPlane = 0.01f;
					switchCamFlag = 2;
					actionState = 9;
				}
			}
			
			else if(actionState == 10) {
				ShootingHud.mountText = "MOUNT \nGUN";
				gunObject.animation.Play("unMount");
				FpsCamera.nearClipPlane = 0.01f;
				switchCamFlag = 2;
				actionState = 11;
			}
		}
		
		//-- reticle blink stop / set event ~~~
		if(gunObject.animation.isPlaying == false) {
			// Input is blocked while any gun animation plays; when it stops, mount and reload end
			// in the aimed state 5 with the zoomed view, and unmount returns to 1.
			enableInput = true;
			if(actionState == 4 || actionState == 9) {
				switchCamFlag = 1; actionState = 5;
			}
			if(actionState == 11) {actionState = 1;}
		}
		//-- disable input while gun motion ~~~
		else { enableInput = false; }
		
		//-- environment quality settings at incline above/below one degree ~~~
		if(envRenderCheck == 1) {
			// Above 1 or below -1 turns on fog and the grid and hides grass; an incline of exactly
			// 1 or -1 matches neither branch and keeps the previous settings, though the flag is
			// still cleared.
			if(variables.bCalcVertAngle > 1 || variables.bCalcVertAngle < -1) {
				RenderSettings.fog = true;
				vAngleGrid.renderer.enabled = true;
				VAngleActive = true;
				
				int i = 0; // remove grass if incline...
				GameObject[] objects = GameObject.FindGameObjectsWithTag("grassRender");
				for(i = objects.Length; i-- > 0;)
				objects[i].renderer.enabled = false;
			}
			else if(variables.bCalcVertAngle < 1 && variables.bCalcVertAngle > -1) {
				RenderSettings.fog = false;
				vAngleGrid.renderer.enabled = false;
				VAngleActive = false;
				
				int ii = 0; // show grass if level...
				GameObject[] objectsii = GameObject.FindGameObjectsWithTag("grassRender");
				for(ii = objectsii.Length; ii-- > 0;)
				objectsii[ii].renderer.enabled = true;
			}
			envRenderCheck = 0;
		}
		//-- animate incline vAngle grid ~~~
		if(variables.bCalcVertAngle > 1 || variables.bCalcVertAngle < -1) {
			if(animal.isAlive == 1 && mainState != 2) {
				// The grid scrolls with the animal's walk, e.g. WalkSpeed 5 moves the offset by
				// 0.5 per second.
				float vAngleGridOffset = vAngleGrid.renderer.material.mainTextureOffset.y - Time.deltaTime * (animal.WalkSpeed)/10 ;
				Vector2 textureOffset = vAngleGrid.renderer.material.mainTextureOffset;
				textureOffset.y = vAngleGridOffset;
				vAngleGrid.renderer.material.mainTextureOffset = textureOffset;
			}
		}
		
		//-- calc reticle dot scale to distance ~~~
		zoomScale = 2.5f/FpsCamera.fieldOfView;
		// zoomScale is 2.5 over the field of view, e.g. 5 gives 0.5; type 1 keeps dots at 1, type
		// 2 grows with the field of view (5 gives 2 times milDotMultiplier), and other types keep
		// the last value.
		if(ShootingHud.FocalTypeFlag == 1) {milDotScale = 1;}
		else if(ShootingHud.FocalTypeFlag == 2) {milDotScale = FpsCamera.fieldOfView/2.5f * milDotMultiplier ;}
		
		//-- vital sight OFF ~~~
		if(ShootingHud.viewVitals < 0.5f) {
			// viewVitals of 0.5 is the threshold; when on, the inspection vital camera is used
			// while mainState is 2 and the normal one otherwise.
			VitalCamera.enabled = false;
			InspectVitalCamera.enabled = false;
		}
		//-- vital sight ON ~~~
		if(ShootingHud.viewVitals >= 0.5f) {
			if(mainState != 2) {VitalCamera.enabled = true;}
			if(mainState == 2) {InspectVitalCamera.enabled = true;}
		}
	}
}

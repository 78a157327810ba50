/*
 * Switches between the normal sight and an inspection view of a hit: a request saves the current
 * aim settings, loads the values recorded at the hit, shows a marker at the hit position and swaps
 * cameras, and a second request reverses this. Requests arrive as ShootingHud.switchToInspectFlag
 * 1 or 2 and are cleared once handled; while mainState is 2 the inspection camera follows the
 * static look height, distance and field of view each frame.
 */
using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class inspect : MonoBehaviour
{
	[System.NonSerialized] public static float InspectFov = 20.0f;
	public Transform InspectParent;
	public int switchCameraFlag = 0;
	public Camera InspectCamera;
	public Camera InspectVitalCamera;
	public GameObject inspectHitObj;
	public Camera FpsCamera;
	public Camera VitalCamera;
	public GUITexture apperture;
	[System.NonSerialized] public static float animLookHeight = 0.0f;
	[System.NonSerialized] public static float animLookDist = 0.0f;
	[System.NonSerialized] public static int animalTypeKilled = 1;
	public float distWas = 0.0f;
	public float angleWas = 0.0f;
	public float dirWas = 0.0f;
	public float moveWas = 0.0f;
	public float windWas = 0.0f;
	public float envLightWas = 0.0f;

	public void Start () {}

	public void Update () {
		//-- change camera ~~~
		if(switchCameraFlag == 1) {
			// Camera swaps sit at the top of Update, so a swap requested further down takes effect
			// on the next frame.
			pRetard.wakeUpCounter = 0;
			InspectCamera.enabled = true;
			FpsCamera.enabled = false;
			switchCameraFlag = 0;
		}
		if(switchCameraFlag == 2) {
			InspectCamera.enabled = false;
			FpsCamera.enabled = true;
			switchCameraFlag = 0;
		}
		
		// On entry light is forced to 1 and the killed animal type is selected so the hit is seen
		// as it happened.
		if(ShootingHud.switchToInspectFlag == 1) {
			//-- store current state, apply hit state ~~~
			distWas = variables.bCalcDist;
			ShootingHud.bGuiDist = pRetard.hitDist*ShootingHud.unitMtrYrd;
			angleWas = variables.bCalcVertAngle;
			ShootingHud.bGuiVertAngle = pRetard.hitAngle;
			dirWas = variables.bCalcDir;
			ShootingHud.bGuiDir = pRetard.hitDir;
			moveWas = animal.WalkSpeed;
			animal.WalkSpeed = pRetard.hitMove;
			windWas = variables.bCalcWind;
			ShootingHud.bGuiWind = pRetard.hitWind*ShootingHud.unitMsMph;
			envLightWas = variables.envLight;
			variables.envLight = 1;
			logics.envRenderCheck = 1;
			animal.animalSelect = animalTypeKilled;
			
			inspectHitObj.renderer.enabled = true;
			
			inspectHitObj.transform.position = pRetard.hitPos1;
			
			animal.setupAnimal = 1;
			
			if(logics.actionState == 5) {apperture.enabled = false;}
			switchCameraFlag = 1;
			
			ShootingHud.switchToInspectFlag = 0;
		}
		//-- return ~~~
		if(ShootingHud.switchToInspectFlag == 2) {
			// Leaving restores the saved values and selects the simulator's active animal rather
			// than the one shown before entry.
			ShootingHud.viewVitals = 0;
			ShootingHud.bGuiDist = distWas*ShootingHud.unitMtrYrd;
			ShootingHud.bGuiVertAngle = angleWas;
			ShootingHud.bGuiDir = dirWas;
			animal.WalkSpeed = moveWas;
			ShootingHud.bGuiWind = windWas*ShootingHud.unitMsMph;
			variables.envLight = envLightWas;
			logics.envRenderCheck = 1;
			animal.animalSelect = animal.activeSimulatorAnimal;
			
			inspectHitObj.renderer.enabled = false;
			animal.setupAnimal = 1;
			
			if(logics.actionState == 5) {apperture.enabled = true;}
			switchCameraFlag = 2;
		
		ShootingHud.switchToInspectFlag = 0;
		}
		
		//-- animate look-ins ~~~
		if(logics.mainState == 2) {
			// Position members are copied, changed and assigned back because Vector3 is a struct
			// returned by value from the property.
			Vector3 parentPosition = InspectParent.transform.position;
			parentPosition.y = animLookHeight;
			InspectParent.transform.position = parentPosition;
			Vector3 cameraPosition = InspectCamera.transform.localPosition;
			cameraPosition.z = animLookDist;
			InspectCamera.transform.localPosition = cameraPosition;
			InspectCamera.fieldOfView = InspectFov;
			InspectVitalCamera.fieldOfView = InspectFov;
		}
	}
}

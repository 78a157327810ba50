using UnityEngine;

public class ShootingHud : MonoBehaviour {
	
	//Game version variables
	[System.NonSerialized]
	public static int DSwitch; 		//Check if demo or full version, 0=demo, 1=full.
	
	//Gui style variables
	public GUIStyle myStyleButt;
	public GUIStyle myStyleButtAction;
	public GUIStyle myStyleButt2;
	public GUIStyle myStyleConsol;
	public GUIStyle myStyleDebug;
	public GUISkin customSkin;

	//Font variables
	public Font fontXXS;
	public Font fontXS;
	public Font fontS;
	public Font fontM;
	public Font fontL;
	public Font fontXL;
	public Font font;
	
	//Button variables
	[System.NonSerialized]
	public static int screenW;
	[System.NonSerialized]
	public static int screenH;
	[System.NonSerialized]
	public static int buttonWidth;
	public int scrollDistLimit;
	public int buttonAmmoWidth;
	public int buttonAnimalWidth;
	[System.NonSerialized]
	public static int consolWidth;
	[System.NonSerialized]
	public static int consolHeight;
	public int debugWidth;
	public int debugHeight;
	[System.NonSerialized]
	public static int buttonHeigth;
	public int buttonVarsHeight;
	public int buttonSpace;
		
	//Textures
	public Texture2D Base;
	public Texture2D ButtonBackdrop;
	public Texture2D buttBase;
	public Texture2D buttBaseColour;
	public Texture2D buttBaseClick;
	public Texture2D activeMenu;
	public Texture2D menu;
	public Texture2D buttBulletBoatTail;
	public Texture2D buttBulletFlatBase;
	public Texture2D buttBulletType;
	public Texture2D buttUpTriangle;
	public Texture2D buttRightTriangle;
	public Texture2D buttDownTriangle;
	public Texture2D buttLeftTriangle;
	public Texture2D buttMinus;
	public Texture2D buttPlus;
	public Texture2D buttHs;
	
	//Buttons
	private string BulletTypeTxt = "Boat-tail";
	[System.NonSerialized]
	public static int BulletTypeIndex = 2;
	private int setBulletType = 1;
	
	[System.NonSerialized]
	public static int activeMenuPos; 		//Position of the menu button not on top.
	[System.NonSerialized]
	public static int calcVars = 1; 		//Flag to trigger recalculation of scope coordinates, wind etc.
	[System.NonSerialized]
	public static int menuFlag;			//Flag for switching menu/panel
	[System.NonSerialized]
	public static int ButtFlipFlop;		//ButtFlipFlop flag, user changes from active to inactive menu button.
	[System.NonSerialized]
	public static int vitalsButtPos = 2;	//Vertical position multiplier of the view vitals button.
	
	//Trigger/Mount/Inspect/Hunt
	public GUITexture triggerProgress;	//Progress bar.
	[System.NonSerialized]
	public static int triggerDelay;		//Flag for activating trigger delay.
	[System.NonSerialized]
	public static string triggerDelayTxt = "Trigger Delay is OFF";
	[System.NonSerialized]
	public static float triggerDelayCounter; //Counter for the above flag.
	[System.NonSerialized]
	public static int mountFlag; //Flag for mount state
	[System.NonSerialized]
	public static string mountText = "MOUNT \nGUN";
	[System.NonSerialized]
	public static float viewVitals;		//Flag for activation of vitals info panel
	[System.NonSerialized]
	public static int switchToInspectFlag; //Flag for switching to inspect state.
	[System.NonSerialized]
	public static int switchToHuntFlag;	//Flag for switching to hunt state.
	[System.NonSerialized]
	public static int huntModeFlag = 0; 	//Flag to check if on hunting challenge.
	[System.NonSerialized]
	public static string huntText = "Hunt \nchallenge";
	
	//Render/Lowlight
	[System.NonSerialized]
	public static int lowlightRenderSwitch; //Flag to trigger recalculation of needed variables for low-light render.
	
	//Texts and strings
	private string distText = "";
	private string dirText = "";
	private string moveText = "";
	private string ammoDetails = "308\n Oryx 180gr ";
	private string windText = "";
	private string listSumTxt = "";
	private string listSumValues = "";
	private string scopeUnits = "Switch to 1/4 MOA";
	private string sufflixTurretUnits = " 1/3MOA";
	private int scopeUnitsFlag = 1;
	private string FocalType = "1st focal plane";
	private string milValueTxt = "";
	private string zoomValueTxt = "";
	private string unitTxt = "Metric";
	
	//Debug
	private float velCounter;
	private float velCounterMult;
	private float bcCounter;
	private float bcCounterMult;
	
	//FPS
	public float updateInterval = 0.5f;
	public float fps = 0.0f;
	private float accum = 0.0f;
	private int frames = 0;
	private float timeleft;
	
	//Scrollbars & scrollview
	public float maxDist;		//Max distance value.
	[System.NonSerialized]
	public static Vector2 scrollPosition; //Scrollbar position for ammo
	[System.NonSerialized]
	public static Vector2 scrollPosAnimal; //Scrooolbar position for animals
	[System.NonSerialized]
	public static Vector2 scrollPosLandscape; //Scrollbar position for landscapes
	[System.NonSerialized]
	public static Vector2 scrollPosReticle; //Scrollbar position for reticle
	
	//Temporary variables, stores unrecalculated ballistic input.
	[System.NonSerialized]
	public static float tmpGetDist;
	[System.NonSerialized]
	public static float tmpGetMove;
	[System.NonSerialized]
	public static float tmpGetVel;
	[System.NonSerialized]
	public static float tmpGetTemp;
	[System.NonSerialized]
	public static float tmpGetWind;
	[System.NonSerialized]
	public static float tmpGetZero;
	
	//Ballistic in-variables
	[System.NonSerialized]
	public static float bGuiWind;		//Windspeed in m/s
	[System.NonSerialized]
	public static float bGuiVertAngle;	//Vertical angle on target
	[System.NonSerialized]
	public static float bGuiMove;		//Direction of target movement in m/s
	[System.NonSerialized]
	public static float bGuiDist = 200; //Distance to target in metric
	[System.NonSerialized]
	public static float bGuiDir = 120; //Direction to target in degrees
	[System.NonSerialized]
	public static float MuzzleVelocity = 796; //Muzzle velocity in m/s
	[System.NonSerialized]
	public static float bGuiWeight = 180; //Projectile weight in grains
	[System.NonSerialized]
	public static float BallisticCoefficient = 0.354f; //Ballistic coefficient (G1) of projectile
	[System.NonSerialized]
	public static float bGuiTemp = 15; //Play ground temperature in celcius
	[System.NonSerialized]
	public static float bGuiPress = 1000; //Play ground pressure
	
	//Scope variables
	[System.NonSerialized]
	public static int bGuiScopeZero = 100; //Scope zeroing distance in metric
	[System.NonSerialized]
	public static float bGuiScopeH = 45f; //Scope height in millimeter
	[System.NonSerialized]
	public static float bGuiScopeHIncr = 1f; //Factor multiplier on scope height adjustment buttons
	[System.NonSerialized]
	public static int bGuiScopeX; //Vertical scope click coordinate (shown as Y)
	[System.NonSerialized]
	public static int bGuiScopeY = 0; //Horizontal scope click coordinate (shown as X)
	[System.NonSerialized]
	public static int bGuiscopeUnit = 0; //Scope coordinate unit array index, sets the value to be changed along with the scroll increments.
	[System.NonSerialized]
	public static int xClick; 	//Currently active manual click x coordinate.
	[System.NonSerialized]
	public static int yClick;		//Currently active manual click y coordinate.
	[System.NonSerialized]
	public static int FocalTypeFlag = 1;	//Flag for switching between 1st 2nd focal plane.
	
	//Units
	[System.NonSerialized]
	public static string unitDistSuff = " m";		//Distance suffix metric/imperial
	[System.NonSerialized]
	public static string unitMoveWindSuff = " m/s";	//Move/wind suffix metric/imperial
	[System.NonSerialized]
	public static string unitEnergySuff = " J";	//Energy unit suffix metric/imperial
	[System.NonSerialized]
	public static string unitVelocitySuff = " m/s";	//Velocity metric/imperial
	[System.NonSerialized]
	public static string unitCmInchSuff = " cm";	//Drop/drift inches/cm suffix metric/imperial
	[System.NonSerialized]
	public static string unitMmInchSuff = " mm";	//Scope height inches/mm suffix metric/imperial
	//Unit multipliers
	[System.NonSerialized]
	public static float unitMtrYrd = 0.9144f;		//Metric/imperial distance multiplier
	[System.NonSerialized]
	public static float unitMsMph = 0.447f;		//Velocity metric/imperial multiplier
	[System.NonSerialized]
	public static float unitMoveMsMph = 0.447f;	//Move/wind multiplier metric/imperial
	[System.NonSerialized]
	public static float unitJouleLbFt = 0.737562f;	//Joules/ft-lb multiplier
	[System.NonSerialized]
	public static float unitMsFtS = 3.28084f;		//Metric/imperial velocity multiplier
	[System.NonSerialized]
	public static float unitCmInch = 2.54f;		//Drop/drift inches/cm conversion  multiplier
	[System.NonSerialized]
	public static float unitMmInch = 25.4f;		//Drop scope height inches/cm conversion multiplier
	
	//Max FOV for optimized landscape rendering
	[System.NonSerialized]
	public static float maxFOV; //Max FOV, sets a higher distance cap for screen-aspects less than 8:5 in 5:4.
	public float screenAspect; //Screen aspect
	
	//Recalculate GUI quality
	[System.NonSerialized]
	public static int recalcGui = 1; //Flag for checking change of screen dimensions, will recalculate gui dimensions at startup and rotation.
	
	void Start () {
	
	// The demo starts on the 223 Oryx 55gr preset and caps the distance. With maxDist 328 and the
	// yard factor 0.9144, the distance clamp tops out near 299.9, so the largest value the buttons
	// reach is 290.
	if(DSwitch == 0){
			maxDist = 328;
			MuzzleVelocity = 950;
			bGuiWeight = 55;
			BallisticCoefficient = 0.185f;
			ammoDetails = "223 Rem \n Oryx 55gr ";
			BulletTypeIndex = 2;
			setBulletType = 1;
			animal.animalSelect = 3;
			animal.activeSimulatorAnimal = 3;
					}
	
	// Caps the frame rate. The FPS counter in Update measures against this cap.
	Application.targetFrameRate = 30;
		
	
	//Set initial bullettype texture.
	buttBulletType = buttBulletBoatTail;
	}

	//Gui buttons
	void OnGUI () {
	
		//Top and active menu, hunt challenge start button.
		if(logics.mainState != 2){
		// The top and bottom backdrops and the active-menu marker are drawn only outside the
		// inspect state, which is mainState 2. The inspect state draws its own panel further down.
		GUI.DrawTexture(new Rect(0, -1, screenW, buttonHeigth), ButtonBackdrop);
		GUI.DrawTexture(new Rect(0, screenH-buttonHeigth+1, screenW, buttonHeigth), ButtonBackdrop);
		// activeMenuPos starts at screenW after every GUI recalculation, which places this marker
		// off screen until a menu button is pressed.
		GUI.DrawTexture(new Rect(activeMenuPos, 2, buttonWidth, 4), activeMenu);
		
		//Target/Restore menu button.
		if(GUI.Button(new Rect(0, -1, buttonWidth, buttonHeigth), "Target", myStyleButt)){
		if(logics.mainState != 3){
		// The first press sets ButtFlipFlop to 1 and opens the menu. A second press makes it 2,
		// and Update then closes the menu, restores the fog and resets the counter to 0.
		ButtFlipFlop++;
			if(ButtFlipFlop == 1){
			menuFlag = 1;
			activeMenuPos = 0;
			functions.dampLight = 1;									//Set damping flag in case of Stealth Mode
			}}}

		//Scope menu button.
		if(GUI.Button(new Rect(buttonWidth, -1, buttonWidth, buttonHeigth), "Scope", myStyleButt)){
		ButtFlipFlop++;
			if(ButtFlipFlop == 1){
			menuFlag = 4;
			activeMenuPos = buttonWidth;
			functions.dampLight = 1;									//Set damping flag in case of Stealth Mode
			}}
		
		//Randomize variables button.
		if(GUI.Button(new Rect(buttonWidth*4, -1, buttonWidth, buttonHeigth), "Quick\nrandomize", myStyleButt)){
		if(logics.enableInput == true && logics.mainState != 3){
		debugText.debugState = 10; //Switch to debug-state for update of render-variables.
		// Random.Range with ints excludes the upper bound, so the distance is 100 to 290 in steps
		// of 10.
		bGuiDist = 10*Mathf.Abs(Random.Range(10,30)); //Randomize distance between 100-300m
		// The result is 60 to 290 degrees in steps of 10.
		bGuiDir = 10*Random.Range(6,30); //Randomize coming angle.
		// The wind is a whole number from -3 to 3.
		bGuiWind = Random.Range(-3, 4); //Randomize wind.
		// randomWalk runs from 1 to 6, so values above 3 give a half chance of a new walk speed.
		// That speed runs from 0 to 1.5 in steps of 0.1; it, and the stop on a lower roll, are
		// applied only when the walk is animated.
		int randomWalk = Random.Range(1,7);
			if(randomWalk > 3){
			if(animal.IsAnimateWalk == true){animal.WalkSpeed = 0.1f*Random.Range(0,16);
			}}
		else if(animal.IsAnimateWalk == true){animal.WalkSpeed = 0; //Set animal walkspeed (do not clear if fixed walk).
		}
		envBushCircle.randomizeTrees = 1; // Randomize trees in landscape.
		calcVars = 1; // Set calcVars flag to true.
		}}
		
		//Switch to full-version button		
		if(DSwitch == 0){
			// This upsell button is shown only in the demo, where DSwitch is 0. It opens menu 21
			// through the same flip-flop used by the other top buttons.
			if(GUI.Button(new Rect(screenW-buttonWidth, -1, buttonWidth, buttonHeigth), "Get\n Full Version", myStyleButt)){
			if(logics.mainState != 3){													//Prevent ui access in zoom state
			ButtFlipFlop++;
				if(ButtFlipFlop == 1){
				menuFlag = 21;
				activeMenuPos = screenW-buttonWidth;
				functions.dampLight = 1;												//Set damping flag in case of Stealth Mode
				}}}}
		
		//Gui strings	
		distText = "" + Mathf.Round(bGuiDist);
		dirText = "" + Mathf.Round(bGuiDir) + " dg\n";
		// unitMsMph/0.447 is 1 in metric, so the speed is shown unchanged and rounded to one
		// decimal. For example, 0.36 is shown as 0.4.
		moveText = "" + (Mathf.Round(animal.WalkSpeed * (unitMsMph/0.447f) * 10)/10) + unitMoveWindSuff + 
		"\n";
		
		//Main consol info
		if(menuFlag == 0){
		GUI.Box(new Rect(0, buttonHeigth, consolWidth*2.25f, buttonHeigth), " Ammo is: " + ammoDetails + "" + Mathf.Round(MuzzleVelocity) + unitVelocitySuff, myStyleConsol);
		listSumTxt = " Dist:\n " + "Wind:\n " + "Move:\n " + "Dir:\n " + "Zero:\n " + "Click: ";
		// Only the full version adds the score rows. Their values are appended in the same order
		// two lines below, so the labels and the values must stay paired.
		if(DSwitch == 1){listSumTxt = listSumTxt + "Last Shot:\n " + "Accum:\n "+"Top Score:\n ";}
		// The click readout shows bGuiScopeY first, labelled X, then bGuiScopeX, labelled Y. This
		// matches the X= and Y= box in the scope menu.
		listSumValues = "" + distText + unitDistSuff + "\n" + Mathf.Round(bGuiWind) + unitMoveWindSuff + "\n" + moveText + dirText + "" + Mathf.Round(bGuiScopeZero) + unitDistSuff + "\n" + bGuiScopeY + " , " + bGuiScopeX;
		if(DSwitch == 1){listSumValues = listSumValues + "" +Mathf.RoundToInt(HuntChallenge.gSumCurrent) +"pts\n" + Mathf.RoundToInt(HuntChallenge.gSumAccum) +"pts\n"+Mathf.RoundToInt(HuntChallenge.gSumBest)+"pts\n";}
		
		GUI.Box(new Rect(0, buttonHeigth*2, consolWidth*1.25f, consolHeight/1.5f), listSumTxt, myStyleConsol);
		GUI.Box(new Rect(consolWidth*1.25f, buttonHeigth*2, consolWidth, consolHeight/1.5f), listSumValues, myStyleConsol);
		}
		
		//Wind indicator
		if(bGuiWind != 0){
			if(logics.actionState == 5){
				if(menuFlag == 0){
					if(bGuiWind > 0){windText = "Wind: " + Mathf.Round(bGuiWind) + unitMoveWindSuff + "\n--->";}
					if(bGuiWind < 0){windText = "Wind: " + Mathf.Round(bGuiWind) + unitMoveWindSuff + "\n<---";}
				GUI.Box(new Rect(screenW/2-buttonWidth/2, screenH-buttonHeigth*2, buttonWidth, buttonHeigth), windText, myStyleButt);
				}}}
		
		//Gun debug info console
		GUI.Box(new Rect(buttonWidth/4, screenH-buttonHeigth, screenW/2-buttonWidth, buttonHeigth), debugText.textContent, myStyleDebug);
		
		//Fire Button
		if(logics.actionState == 5){
		if(HuntChallenge.hasShotFlag == 0){
		// Firing is offered only in the idle aim state, actionState 5, and only while no
		// hunt-challenge shot is pending.
		if(GUI.Button(new Rect(screenW-(buttonWidth*3), screenH-buttonHeigth, buttonWidth, buttonHeigth), "FIRE", myStyleButtAction)){
			if(menuFlag != 0){ //Check if gui-state is active.
			// With a menu open, FIRE does not shoot. Setting the flip-flop to 2 makes Update close
			// the menu on the next frame.
			ButtFlipFlop = 2;
			}
			else{
			// The ballistic inputs are flagged for loading before the shot flag. actionState 6
			// then leaves the idle state, and the FIRE button disappears.
			pRetard.pSetVarsFlag = 1;
			pRetard.pShootFlag = 1;
			logics.actionState = 6;
			}
		}}}
		
		//Mount/dismount gun button
		if(GUI.Button(new Rect(screenW-buttonWidth, screenH-buttonHeigth, buttonWidth, buttonHeigth), mountText, myStyleButtAction)){
			if(logics.enableInput == true){
			mountFlag++;
			// mountFlag cycles between 1 and 2. From its start value of 0, the first press gives
			// 1, which dismounts.
			if(mountFlag > 2){mountFlag = 1;}
			if(mountFlag == 1){logics.actionState = 3;} //Dismount gun.
			else if(mountFlag == 2){logics.actionState = 10;} //Mount gun.
			}					
			}

		//Inspect/restore wound.
		//Player control
		if(animal.wasShotAt == true){
		if(logics.mainState != 3){
			if(GUI.Button(new Rect(screenW-(buttonWidth*2), screenH-buttonHeigth, buttonWidth, buttonHeigth), "INSPECT", myStyleButtAction)){
				// Inspect opens only from an idle state and only with no menu open. vitalsButtPos
				// 1 moves the vitals button down to the bottom row while inspecting.
				if(logics.actionState == 1 || logics.actionState == 5){ //5=idle, 1=idle animal
					if(menuFlag == 0){ //Open inspect-state info screen if in idle (if gui-state not active).
					vitalsButtPos = 1;
					logics.mainState = 2;
					switchToInspectFlag = 1;
					}}}}}
		} //End mainState != 2
		
		//Back button from inspect-state
		if(logics.mainState == 2){
			if(GUI.Button(new Rect(screenW-buttonWidth, screenH-buttonHeigth, buttonWidth, buttonHeigth), "Back", myStyleButt)){
			vitalsButtPos = 2;
			logics.mainState = 0;
			// Leaving inspect sets switchToInspectFlag to 2 rather than 0. This tells the switch
			// logic to restore the scene, and vitalsButtPos 2 puts the vitals button back one row
			// up.
			switchToInspectFlag = 2;
			}
			
			//Add inspect-state strings
			GUI.Box(new Rect(0, 0, consolWidth*1.5f, consolHeight+buttonHeigth), "\n Dist:\n " + "Wind:\n " + "Move:\n \n " + "Velocity:\n " + "FlyTime:\n\n " + "Energy:\n " + "Energy loss:\n\n " + "Drop:\n " + "Wind drift:\n " + "Walk drift:\n", myStyleConsol);
			// Each inspect value is scaled by the active unit factor and rounded. Drop and drift
			// are multiplied by 10 before rounding and divided by 10 after, which keeps one
			// decimal. Flight time keeps three decimals.
			GUI.Box(new Rect(consolWidth*1.5f, 0, consolWidth*1.5f, consolHeight+buttonHeigth), "\n " + Mathf.Round(pRetard.hitDist * unitMtrYrd) + unitDistSuff + "\n " + Mathf.Round(pRetard.hitWind * unitMsMph) + unitMoveWindSuff + "\n " + (Mathf.Round(animal.WalkSpeed * 10*(unitMsMph/0.447f))/10) + unitMoveWindSuff + "\n\n " + Mathf.Round(pRetard.inspectVelocity/unitMsFtS) + unitVelocitySuff + "\n " + (Mathf.Round(pRetard.inspectFlightTime*1000)/1000) + " s\n\n " + Mathf.Round(pRetard.inspectEnergy/unitJouleLbFt) + unitEnergySuff + "\n " + Mathf.Round(pRetard.inspectEnergyLoss) + "%\n\n " + (Mathf.Round(pRetard.inspectDrop*10*unitCmInch)/10) + unitCmInchSuff + "\n " + (Mathf.Round(pRetard.inspectDrift*10*unitCmInch)/10) + unitCmInchSuff + "\n " + (Mathf.Round(pRetard.inspectWalkDrift*10*unitCmInch)/10) + unitCmInchSuff + "\n", myStyleConsol);
		}
		
		//View Vitals button and switch
		if((logics.enableInput == true && logics.actionState == 5 && logics.mainState != 3 && menuFlag == 0) || logics.mainState == 2){
			if(GUI.Button(new Rect(0, screenH-(buttonHeigth*vitalsButtPos), buttonWidth, buttonHeigth), "View\nvitals", myStyleButt)){
				if(logics.mainState == 2){
					// Inside inspect, each press adds 2. Starting from 0 this gives 2, then 4,
					// which resets to 0. Starting from 3 it gives 5, which also resets to 0. So
					// the press toggles between a value that stays on and off.
					viewVitals += 2;
					if(viewVitals > 3){viewVitals = 0;} //Switch between quick and normal vitals info panel
				}
				else {viewVitals = 3;}
			}}			
		if(viewVitals > 0){
		// The countdown runs only outside inspect, so the inspect toggle value stays fixed, and once
		// a frame, on its repaint.
		if(logics.mainState != 2 && Event.current.type == EventType.Repaint){viewVitals -= Time.deltaTime;} // Countdown for showing vitals info panel			
		}
		
		//Variables menu
		if(menuFlag == 1){
			// The ammo preset list is shown only in the demo. Each preset converts its velocity
			// from ft/s using unitMsFtS and sets setBulletType, so Update reapplies the bullet
			// type.
			if(DSwitch == 0){
			GUILayout.BeginArea(new Rect(buttonWidth, buttonHeigth, screenW/2, screenH-(buttonHeigth*2)));
			GUILayout.FlexibleSpace();
				if(GUILayout.Button("223 V-max 40gr " + Mathf.Round(3740/unitMsFtS) + unitVelocitySuff, myStyleButt2, GUILayout.Width (buttonAmmoWidth), GUILayout.Height (buttonVarsHeight)))
				{
				ammoDetails = "223 Rem \n V-max 40gr ";
				bGuiWeight = 40;
				MuzzleVelocity = 3740/unitMsFtS;
				BallisticCoefficient = 0.2f;
				BulletTypeIndex = 1;
				setBulletType = 1;
				}
				if(GUILayout.Button("223 Oryx 55gr " + Mathf.Round(3117/unitMsFtS) + unitVelocitySuff, myStyleButt2, GUILayout.Width (buttonAmmoWidth), GUILayout.Height (buttonVarsHeight)))
				{
				ammoDetails = "223 Rem \n Oryx 55gr ";
				bGuiWeight = 55;
				MuzzleVelocity = 3117/unitMsFtS;
				BallisticCoefficient = 0.185f;
				BulletTypeIndex = 2;
				setBulletType = 1;
				}
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();
			}
			//---
			GUILayout.BeginArea(new Rect(screenW/2, buttonHeigth, screenW/2, screenH-(buttonHeigth*2)));
			GUILayout.FlexibleSpace();
			
			GUILayout.BeginHorizontal();
			GUILayout.Box("Distance", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box(Mathf.Round(bGuiDist) + unitDistSuff, myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiDist -= 10;
			// The lower clamp is 50. The upper clamp scales maxDist by the distance unit factor.
			// Changing the distance also reseeds the trees and flags the environment render check.
			bGuiDist = Mathf.Clamp(bGuiDist, 50, maxDist*unitMtrYrd);
			envBushCircle.randomizeTrees = 1; // Randomize trees in landscape on scroll.
			logics.envRenderCheck = 1; //Switch to check rendervars.
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiDist += 10;
			bGuiDist = Mathf.Clamp(bGuiDist, 50, maxDist*unitMtrYrd);
			envBushCircle.randomizeTrees = 1; // Randomize trees in landscape on scroll.
			logics.envRenderCheck = 1; //Switch to check rendervars.
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.BeginHorizontal();
			GUILayout.Box("Direction", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box(Mathf.Round(bGuiDir) + " deg", myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiDir -= 5;
			// The wide clamp lets a step below 0 wrap around. For example, 0 - 5 = -5, which is
			// below -3, so the value becomes 355.
			bGuiDir = Mathf.Clamp(bGuiDir, -15, 375);
			if(bGuiDir < -3){bGuiDir = 355;}
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiDir += 5;
			bGuiDir = Mathf.Clamp(bGuiDir, 0, 360);
			// On the way up, 355 + 5 = 360, which is above 356, so the value wraps to 0. The range
			// shown therefore runs from 0 to 355.
			if(bGuiDir > 356){bGuiDir = 0;}
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Box("Movement", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box("" + (Mathf.Round(animal.WalkSpeed * (unitMsMph/0.447f) * 10)/10) + unitMoveWindSuff, myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			if(animal.IsAnimateWalk == true){
			// Dividing by the unit ratio keeps each step at 0.2 in the displayed unit. In metric
			// the ratio is 1, so the step is exactly 0.2. The speed changes only for an animated
			// walk and stays between 0 and MaxWalkSpeed.
			animal.WalkSpeed -= 0.2f/(unitMsMph/0.447f);
			animal.WalkSpeed = Mathf.Clamp(animal.WalkSpeed, 0, animal.MaxWalkSpeed);
			calcVars = 1;}
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			if(animal.IsAnimateWalk == true){
			animal.WalkSpeed += 0.2f/(unitMsMph/0.447f);
			animal.WalkSpeed = Mathf.Clamp(animal.WalkSpeed, 0, animal.MaxWalkSpeed);
			calcVars = 1;}
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Box("Wind", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box(Mathf.Round(bGuiWind) + unitMoveWindSuff, myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiWind -= 1;
			// The bound is 22.37 times unitMsMph. In metric, 22.37 × 0.447 is about 10, so the
			// wind runs from roughly -10 to 10.
			bGuiWind = Mathf.Clamp(bGuiWind, -22.37f*unitMsMph, 22.37f*unitMsMph);
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiWind += 1;
			bGuiWind = Mathf.Clamp(bGuiWind, -22.37f*unitMsMph, 22.37f*unitMsMph);
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();
		}
		
		//Scope menu
		if(menuFlag == 4){
			GUILayout.BeginArea(new Rect(screenW/2, buttonHeigth, screenW/2, screenH-(buttonHeigth*2)));
			GUILayout.FlexibleSpace();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttUpTriangle, myStyleButt, GUILayout.Width (buttonHeigth), GUILayout.Height (buttonVarsHeight)))
			{
				// bGuiScopeX is the vertical click, so up and down change X, while left and right
				// change bGuiScopeY. The clicks have no clamp here.
				bGuiScopeX += 1;
				calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttLeftTriangle, myStyleButt, GUILayout.Width (buttonHeigth), GUILayout.Height (buttonVarsHeight)))
			{
				bGuiScopeY -= 1;
				calcVars = 1;
			}
			GUILayout.Box("X=" + Mathf.Round(bGuiScopeY) + " Y=" + Mathf.Round(bGuiScopeX) , myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			if(GUILayout.Button(buttRightTriangle, myStyleButt, GUILayout.Width (buttonHeigth), GUILayout.Height (buttonVarsHeight)))
			{
				bGuiScopeY += 1;
				calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttDownTriangle, myStyleButt, GUILayout.Width (buttonHeigth), GUILayout.Height (buttonVarsHeight)))
			{
				bGuiScopeX -= 1;
				calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Box("Zero range", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box("" + bGuiScopeZero + unitDistSuff, myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			if(logics.mainState != 3){	//Prevent ui access in zoom state
			// The zero range steps by 10 between 50 and 350, and it is locked while zoomed, which
			// is mainState 3.
			bGuiScopeZero -= 10;
			bGuiScopeZero = Mathf.Clamp(bGuiScopeZero, 50, 350);
			calcVars = 1;}
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			if(logics.mainState != 3){ //Prevent ui access in zoom state
			bGuiScopeZero += 10;
			bGuiScopeZero = Mathf.Clamp(bGuiScopeZero, 50, 350);
			calcVars = 1;}
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Box("Scope height", myStyleButt, GUILayout.Width (buttonWidth), GUILayout.Height (buttonVarsHeight));
			GUILayout.Box(Mathf.Round(bGuiScopeH*100)/100 + unitMmInchSuff, myStyleButt, GUILayout.Width (buttonHeigth*1.5f), GUILayout.Height (buttonVarsHeight));
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttMinus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiScopeH -= 1*bGuiScopeHIncr;
			// The height is kept between 1 and 3 inches expressed in the current unit. In metric
			// that is 25.4 to 76.2 with the default factor of 25.4.
			bGuiScopeH = Mathf.Clamp(bGuiScopeH, 1*unitMmInch, 3*unitMmInch);
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttPlus, myStyleButt, GUILayout.Width (buttonWidth/2), GUILayout.Height (buttonVarsHeight)))
			{
			bGuiScopeH += 1*bGuiScopeHIncr;
			bGuiScopeH = Mathf.Clamp(bGuiScopeH, 1*unitMmInch, 3*unitMmInch);
			calcVars = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();  
			
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();
		}
		
		//About menu button and switch
		if(menuFlag == 6){
		GUILayout.BeginArea(new Rect(screenW/3, buttonHeigth, screenW/2, screenH-(buttonHeigth*2)));
		GUILayout.FlexibleSpace();
			if(GUILayout.Button("About", myStyleButt2, GUILayout.Width (buttonAmmoWidth), GUILayout.Height (buttonVarsHeight)))
			{menuFlag = 100;}
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
		}
		
		//Get full version menu
		if(menuFlag == 20){
			if(GUI.Button(new Rect(buttonWidth/2, buttonHeigth, screenW-buttonWidth, screenH-(buttonHeigth*2)), "text", myStyleButt)){
				if(Application.platform == RuntimePlatform.Android){
				// The store link opens only on Android. On every platform the flip-flop increment
				// closes this menu.
				Application.OpenURL("market://details?id=com.example.huntsim");}
			ButtFlipFlop++;
			}
		}
		
		//Get full version confirmation menu
		if(menuFlag == 21){
		GUILayout.BeginArea(new Rect(0, buttonHeigth, screenW, screenH-(buttonHeigth*2)));
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
			if(GUILayout.Button("IN FULL VERSION: \n\nImperial & metric units \n500m range \nCustom ballistic input \nMore ammo presets \nVertical shooting \nMore animals & landscapes \nMore reticle options \nSimulate low light \nRandom challenge mode", myStyleButt, GUILayout.Width (screenW/2), GUILayout.Height (screenH-(buttonHeigth*3))))
			{
			if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL("market://details?id=com.example.huntsim");}
			ButtFlipFlop++;
			}
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(buttHs, myStyleButt, GUILayout.Width (screenW/4), GUILayout.Height (screenH-(buttonHeigth*3))))
			{
			if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL("market://details?id=com.example.huntsim");}
			ButtFlipFlop++;
			}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
		}
		
		//About text
		if(menuFlag == 100){
		GUILayout.BeginArea(new Rect(screenW/4, buttonHeigth, screenW/2, screenH-(buttonHeigth*2)));
		GUILayout.FlexibleSpace();
		if(GUILayout.Button("Hunting Simulator v1.5.0 \n All content (C) Ola Nordby \n2014", 
			myStyleButt2, GUILayout.Width (screenW/2), GUILayout.Height (buttonVarsHeight*3)))
		{ButtFlipFlop++;}
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
		}
		
		//Radial zoom buttons & info
		if(logics.mainState == 3 || logics.mainState == 0){
		if(menuFlag == 0 && logics.actionState == 5){
			GUI.skin = customSkin;
			// The zoom slider has no thumb size and runs from 2.5 at the top to 0.625 at the bottom,
			// the field of view from 4 X to 16 X zoom. It is shown only when idle with no menu open,
			// in the normal or zoom state.
			navigation.zoomRate = GUI.VerticalScrollbar (new Rect((screenW-buttonWidth/1.5f), buttonHeigth*1.5f, buttonWidth, screenH-(buttonHeigth*3)), navigation.zoomRate, 0.0f, 2.5f, 0.625f);
			if(FocalTypeFlag == 1){milValueTxt = "\n\n";}
			// In the second focal plane, the mil value is (1/milDotScale)×5 rounded and then
			// divided by 10. For example, a milDotScale of 0.5 gives 10, shown as "1/1 MIL".
			if(FocalTypeFlag == 2){milValueTxt = "1/" + (Mathf.Round((1/logics.milDotScale)*5)/10) + " MIL\n\n";}
			// The shown zoom is zoomScale × 4 with one decimal, so a zoomScale of 1 reads 4 X
			// ZOOM.
			zoomValueTxt = "" + (Mathf.Round(logics.zoomScale*4*10)/10) + " X ZOOM";
			GUI.Box(new Rect(screenW-buttonWidth*1.5f, screenH/2-buttonHeigth, buttonWidth, buttonHeigth*2), milValueTxt + zoomValueTxt, myStyleButt);
		}}
	}

	
	
	
	
	//Update
	void Update () {
	//Check for resolution switch, recalculate gui.
	if(screenW != Screen.width || screenH != Screen.height){recalcGui = 1;}
		// All GUI sizes, fonts and styles are derived from the screen size here. This runs at
		// startup and whenever the resolution or orientation changes.
		if(recalcGui == 1){
		//Recalc screen dimensions and aspect
		screenW = Screen.width; screenH = Screen.height;
		// Multiplying by 1.0f forces float division. Without it, 1280/800 would give 1 instead of
		// 1.6.
		screenAspect = 1.0f*screenW/screenH;
		//Cap small screen-aspect distances
		if(screenAspect > 1.4f){maxFOV = 50;}else { maxFOV = 60;}
		//Recalc gui button dimensions
		buttonWidth = screenW/6;
		scrollDistLimit = 5;
		buttonAmmoWidth = screenW/3;
		buttonAnimalWidth = (int)(screenW/3.5f);
		activeMenuPos = screenW;
		debugWidth = screenW/12;
		debugHeight= screenH/3;
		buttonHeigth = screenH/8;
		buttonVarsHeight = screenH/10;
		buttonSpace = screenH/16;
		consolWidth = screenW/10;
		// pixelInset is a struct, so it is copied, changed and assigned back. The bar is set to 4
		// pixels high and placed a third of the screen below its anchor.
		Rect inset = triggerProgress.pixelInset; inset.height = 4; triggerProgress.pixelInset = inset; inset = triggerProgress.pixelInset; inset.y = -screenH/3; triggerProgress.pixelInset = inset;
		// Narrow screens lose one more button row of console height, for example 1024×768 with
		// buttonHeigth 96.
		if(screenAspect > 1.4f){consolHeight = screenH-buttonHeigth*4;}else {consolHeight = screenH-buttonHeigth*5;} //Consol height
		//Recalc fontsize/style
		if(screenW >= 470 && screenW < 640){font = fontXXS;}
		if(screenW >= 640 && screenW < 800){font = fontXS;}
		if(screenW >= 800 && screenW < 960){font = fontS;}
		if(screenW >= 960 && screenW < 1280){font = fontM;}
		if(screenW >= 1280 && screenW < 1920){font = fontL;}
		if(screenW >= 1920){font = fontXL;}
		//Update button style
		myStyleButt.font = font;
		myStyleButt.normal.textColor = new Color(1,1,1);
		myStyleButt.active.textColor = new Color(0.8f,0.8f,0.8f);
		myStyleButt.focused.textColor = Color.blue;
		myStyleButt.wordWrap = true;
		myStyleButt.alignment = TextAnchor.MiddleCenter;
		myStyleButt.border = new RectOffset(2,2,2,2);
		myStyleButtAction.font = font;
		myStyleButtAction.normal.textColor = new Color(1,1,1);
		myStyleButtAction.active.textColor = new Color(0.8f,0.8f,0.8f);
		myStyleButtAction.focused.textColor = Color.blue;
		myStyleButtAction.wordWrap = true;
		myStyleButtAction.alignment = TextAnchor.MiddleCenter;
		//Action button set red background
		myStyleButtAction.normal.background = buttBaseColour; 
		myStyleButtAction.border = new RectOffset(2,2,2,2);
		myStyleButt2.font = font;
		myStyleButt2.normal.textColor = new Color(1,1,1);
		myStyleButt2.active.textColor = new Color(0.8f,0.8f,0.8f);
		myStyleButt2.wordWrap = true;
		myStyleButt2.alignment = TextAnchor.MiddleCenter;
		myStyleButt2.normal.background = Base;
		myStyleButt2.active.background = buttBaseClick;
		myStyleButt2.border = new RectOffset(2,2,2,2);
		//Update consol style
		myStyleConsol.font = font;
		myStyleConsol.normal.textColor = new Color(1,1,1);
		myStyleConsol.active.textColor = new Color(0.8f,0.8f,0.8f);
		myStyleConsol.focused.textColor = Color.blue;
		myStyleConsol.wordWrap = true;
		myStyleConsol.alignment = TextAnchor.MiddleLeft;
		myStyleConsol.normal.background = Base; 
		//Update debug style
		myStyleDebug.font = font;
		myStyleDebug.normal.textColor = new Color(1,1,1);
		myStyleDebug.active.textColor = new Color(0.8f,0.8f,0.8f);
		myStyleDebug.focused.textColor = Color.blue;
		myStyleDebug.wordWrap = true;
		myStyleDebug.alignment = TextAnchor.MiddleLeft;
		myStyleConsol.border = new RectOffset(2,2,2,2);
		myStyleConsol.font = font;
		//Scrollbar width
		customSkin.verticalScrollbarThumb.fixedWidth = buttonWidth/2;
		customSkin.verticalScrollbarThumb.fixedHeight = buttonWidth/2;
		}
	
		//Check if active menu top button has been pushed twice, set back flag and reset fog.
		if(ButtFlipFlop >= 2){
		menuFlag = 0;
		functions.dampLight = 2; //Set restore fog flag.
		ButtFlipFlop = 0;
		}
		
		//Update bullet-marks texture and associated variables
		if(setBulletType == 1){
		if(BulletTypeIndex == 1){
		buttBulletType = buttBulletBoatTail;
		BulletTypeTxt = "Boat-tail";
		pRetard.retCoefRate = 0.41f;}
		if(BulletTypeIndex == 2){
		buttBulletType = buttBulletFlatBase;
		BulletTypeTxt = "Flat-base";
		pRetard.retCoefRate = 0.49f;}
		calcVars = 1;
		setBulletType = 0;
		} 
		
		//---FPS
			timeleft -= Time.deltaTime;
			// Summing timeScale/deltaTime and dividing by the frame count gives the average FPS
			// over each interval of updateInterval seconds, 0.5 by default.
			accum += Time.timeScale/Time.deltaTime;
       		++frames;
		
				// Interval ended - start new interval
       		if( timeleft <= 0.0f )
       		{
				fps = Mathf.RoundToInt(accum/frames);
          		timeleft = updateInterval;
          		accum = 0.0f;
          		frames = 0;
       		}
		}
		
		

}

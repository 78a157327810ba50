// The engine's part, as a text program: it builds the scene in code as the engine would load it,
// wires the scripts' public fields, runs the frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Keeps the built objects in fields so that Show can read the cameras, reticle and aperture back.
/// The constructor must run before Frame or Run, because Frame reaches scripts only through
/// GameObject.all.
/// </summary>
public class Scene
{
	public GameObject hud, game, fpsCamera, vitalCamera, inspectCamera, inspectVitalCamera, inspectParent, gun, chamber, animalParent, environmentObject, vAngleGrid;
	public GameObject[] animals = new GameObject[7], bushes = new GameObject[8];
	public GUITexture apperture;
	bool android;
	/// <summary>
	/// Holds the scripts whose Start has run. A script first seen in a later frame, for instance on
	/// an object activated then, gets Start before its first Update, and each script gets it only
	/// once.
	/// </summary>
	HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	public Scene(bool android = false)
	{
		this.android = android;
		// Scripts branch on Application.platform, so setting it here is what makes them take the
		// Android path.
		if (android) Application.platform = RuntimePlatform.Android;

		// The rifle: the scope camera looks along z from the origin; the chamber sits below it.
		fpsCamera = Make("FpsCamera", null);
		fpsCamera.AddComponent<Camera>().nearClipPlane = 0.01f;
		vitalCamera = Make("VitalCamera", fpsCamera);
		// Show reports vitals as on when either vital camera is enabled, so both start disabled.
		vitalCamera.AddComponent<Camera>().enabled = false;
		gun = Make("Gun", fpsCamera);
		Animation gunAnimation = gun.AddComponent<Animation>();
		// The Animation here plays each clip for this many seconds of game time, with isPlaying
		// true until then. For example, reload at 0.8 s lasts 24 frames at timeScale 1.
		gunAnimation.clipLengths["mount"] = 0.5f;
		gunAnimation.clipLengths["reload"] = 0.8f;
		gunAnimation.clipLengths["unMount"] = 0.5f;
		chamber = Make("Chamber", fpsCamera);
		GameObject reticleParent = Make("ReticleParent", fpsCamera);
		// Puts the reticle one unit ahead of the scope camera along its z axis.
		reticleParent.transform.localPosition = new Vector3(0, 0, 1);
		GameObject lineOfSight = Make("LineOfSight", fpsCamera);
		GameObject lineOfSightPos = Make("LineOfSightPos", null);
		GameObject chamberPos = Make("ChamberPos", null);
		GameObject bullet = Make("Bullet", chamberPos);
		bullet.AddComponent<Renderer>();
		GameObject retardBullet = Make("RetardBullet", chamberPos);
		retardBullet.AddComponent<Renderer>();

		// The animals, 1 to 7, each with its vital, head and body zones; a near-miss backdrop
		// behind them and the bushes around them.
		animalParent = Make("AnimalParent", null);
		// The chain AnimalParent, AnimalVertAngle, AnimalDirection, animal gives separate
		// transforms for height, turn and the animal itself; these are wired into variables below.
		GameObject animalVertAng = Make("AnimalVertAngle", animalParent);
		GameObject animalDirection = Make("AnimalDirection", animalVertAng);
		for (int i = 0; i < animals.Length; i++)
		{
			animals[i] = Make("Animal" + (i + 1), animalDirection);
			// Physics.Linecast filters by layer mask, so the layer is what tells the zones apart:
			// 9 vital, 10 head, 13 body, 11 near miss, 12 bushes.
			Box("Vital", animals[i], 9, new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f));
			Box("Head", animals[i], 10, new Vector3(0.8f, 0.3f, 0), new Vector3(0.4f, 0.4f, 0.4f));
			Box("Body", animals[i], 13, new Vector3(-0.75f, 0, 0), new Vector3(1, 0.6f, 0.5f));
		}
		// Stands 3 units behind the animals on z and, at 6 by 3, is wider than any animal's boxes.
		Box("NearMiss", animalParent, 11, new Vector3(0, 0, 3), new Vector3(6, 3, 0.2f));
		GameObject bushCircle = Make("BushCircle", animalParent);
		for (int i = 0; i < bushes.Length; i++)
		{
			bushes[i] = Box("Bush" + (i + 1), bushCircle, 12, new Vector3(), new Vector3(1.5f, 2, 1.5f));
			// Moving the centre down 0.5 makes the 2-high box span y from -1.5 to 0.5 in the
			// bush's frame.
			bushes[i].GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
			bushes[i].AddComponent<Renderer>();
		}
		// The tree texture: trunk in the lower half, leaves in the upper half.
		Texture2D treeTexture = new Texture2D(1, 2) { name = "tree" };
		treeTexture.SetPixel(0, 0, new Color(0.4f, 0.3f, 0.1f));
		treeTexture.SetPixel(0, 1, new Color(0.1f, 0.8f, 0.1f));

		// The landscape, its incline grid and the grass.
		environmentObject = Make("Environment", null);
		GameObject landscapeFar = Make("LandscapeFar", environmentObject);
		GameObject landscapeZoom = Make("LandscapeZoom", environmentObject);
		vAngleGrid = Make("VAngleGrid", environmentObject);
		foreach (GameObject shown in new[] { landscapeFar, landscapeZoom, vAngleGrid }) shown.AddComponent<Renderer>();
		// The incline grid starts hidden.
		vAngleGrid.renderer.enabled = false;
		for (int i = 0; i < 3; i++)
		{
			GameObject grass = Make("Grass", environmentObject);
			grass.tag = "grassRender";
			grass.AddComponent<Renderer>();
		}

		// The inspect view.
		inspectParent = Make("InspectParent", null);
		inspectCamera = Make("InspectCamera", inspectParent);
		inspectCamera.AddComponent<Camera>().enabled = false;
		inspectVitalCamera = Make("InspectVitalCamera", inspectCamera);
		inspectVitalCamera.AddComponent<Camera>().enabled = false;
		GameObject inspectHit = Make("InspectHit", null);
		inspectHit.AddComponent<Renderer>().enabled = false;
		apperture = Make("Apperture", null).AddComponent<GUITexture>();
		apperture.enabled = false;

		// The reticle prefabs, kept out of the running scene under an inactive holder.
		GameObject prefabs = Make("Prefabs", null);
		// With the holder inactive, activeInHierarchy is false for its children, so Live never
		// runs the reticlePrefab scripts on them.
		prefabs.SetActive(false);
		GameObject[] reticlePrefabs = new GameObject[4];
		for (int i = 0; i < reticlePrefabs.Length; i++)
		{
			// Each prefab is named after ReticleEnum values 0 to 3, in the same order as the four
			// reticle fields set further down.
			reticlePrefabs[i] = Make(((ReticleEnum)i).ToString(), prefabs);
			reticlePrefabs[i].AddComponent<Renderer>();
			reticlePrefabs[i].AddComponent<reticlePrefab>();
		}

		// The scripts, with their inspector fields.
		hud = Make("HUD", null);
		ShootingHud shootingHud = hud.AddComponent<ShootingHud>();
		// Gives each public GUIStyle, Font and Texture2D field of ShootingHud an object, so none
		// of them is null. GUILayout.Button with a texture presses on the texture's name, so the
		// buttPlus field's texture named "+" is hit by "click +".
		foreach (FieldInfo field in typeof(ShootingHud).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(shootingHud, new GUIStyle());
			if (field.FieldType == typeof(Font)) field.SetValue(shootingHud, new Font { name = field.Name });
			// Any field without an entry in TextureNames keeps its own name as the texture's name.
			if (field.FieldType == typeof(Texture2D)) field.SetValue(shootingHud, new Texture2D(1, 1) { name = TextureNames.GetValueOrDefault(field.Name, field.Name) });
		}
		shootingHud.customSkin = new GUISkin();
		shootingHud.triggerProgress = Make("TriggerProgress", null).AddComponent<GUITexture>();
		hud.AddComponent<debugText>();
		hud.AddComponent<functions>();
		hud.AddComponent<writeScore>();
		hud.AddComponent<HuntChallenge>();
		hud.AddComponent<randomAnim>();
		hud.AddComponent<quitApp>();

		game = Make("Game", null);
		game.AddComponent<AudioSource>();
		variables gameVariables = game.AddComponent<variables>();
		gameVariables.clickClip = new AudioClip { name = "click" };
		gameVariables.animalParent = animalParent.transform;
		gameVariables.animalVertAng = animalVertAng.transform;
		gameVariables.animalDirection = animalDirection.transform;
		logics gameLogics = game.AddComponent<logics>();
		gameLogics.gunObject = gun;
		gameLogics.landscapeFar = landscapeFar;
		gameLogics.landscapeZoom = landscapeZoom;
		gameLogics.vAngleGrid = vAngleGrid;
		gameLogics.shotClip = new AudioClip { name = "shot" };
		gameLogics.reloadClip = new AudioClip { name = "reload" };
		gameLogics.apperture = apperture;
		// This is the Camera added to the scope camera object above.
		gameLogics.FpsCamera = fpsCamera.camera;
		gameLogics.VitalCamera = vitalCamera.camera;
		gameLogics.InspectVitalCamera = inspectVitalCamera.camera;
		pRetard shot = game.AddComponent<pRetard>();
		shot.chamberPos = chamberPos;
		shot.chamber = chamber;
		shot.bulletObj = bullet;
		shot.lineOfSight = lineOfSight;
		shot.lineOfSightPos = lineOfSightPos;
		shot.treeTexture = treeTexture;
		inspect gameInspect = game.AddComponent<inspect>();
		gameInspect.InspectParent = inspectParent.transform;
		gameInspect.InspectCamera = inspectCamera.camera;
		gameInspect.InspectVitalCamera = inspectVitalCamera.camera;
		gameInspect.inspectHitObj = inspectHit;
		gameInspect.FpsCamera = fpsCamera.camera;
		gameInspect.VitalCamera = vitalCamera.camera;
		gameInspect.apperture = apperture;
		navigation gameNavigation = game.AddComponent<navigation>();
		gameNavigation.FpsCamera = fpsCamera.camera;
		gameNavigation.VitalCamera = vitalCamera.camera;
		gameNavigation.InspectCamera = inspectCamera.camera;
		gameNavigation.inspectParent = inspectParent;
		gameNavigation.gunObj = gun;
		reticles gameReticles = game.AddComponent<reticles>();
		gameReticles.reticleParent = reticleParent;
		gameReticles.gNr4StdObj = reticlePrefabs[0];
		gameReticles.mildotStdObjFFP = reticlePrefabs[1];
		gameReticles.mildotStdObjSFP = reticlePrefabs[2];
		gameReticles.rapidZ6 = reticlePrefabs[3];
		retard retardShot = game.AddComponent<retard>();
		retardShot.chamberPos = chamberPos;
		retardShot.chamber = chamber;
		retardShot.bulletObj = retardBullet;

		animal animalScript = animalParent.AddComponent<animal>();
		animalScript.animals = animals;
		// Scores per animal, read by animal at activeAnimal - 1, so animal 1 is worth 10.
		animalScript.animalTypeScores = new[] { 10, 20, 30, 40, 50, 60, 70 };
		environment landscape = environmentObject.AddComponent<environment>();
		landscape.landscapes = new[] { landscapeFar, landscapeZoom };
		landscape.landscapeTextures = new[] { new Texture2D(1, 1) { name = "landscape1" }, new Texture2D(1, 1) { name = "landscape2" }, new Texture2D(1, 1) { name = "landscape3" } };
		envBushCircle bushPlacer = bushCircle.AddComponent<envBushCircle>();
		bushPlacer.bushes = bushes;
		// The bushes are placed 10 units from the BushCircle's position.
		bushPlacer.radius = 10;
	}

	// The placeholder art's names for the texture buttons; the other textures take their field's name.
	static readonly Dictionary<string, string> TextureNames = new Dictionary<string, string>
	{
		["buttMinus"] = "-", ["buttPlus"] = "+", ["buttUpTriangle"] = "up", ["buttDownTriangle"] = "down", ["buttLeftTriangle"] = "left", ["buttRightTriangle"] = "right",
	};

	/// <summary>
	/// With a null parent, the object is made at the root of the scene.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent?.transform;
		return made;
	}

	/// <summary>
	/// Makes a child with a box collider, given in its own frame, and a layer that linecasts filter
	/// on.
	/// </summary>
	static GameObject Box(string name, GameObject parent, int layer, Vector3 localPosition, Vector3 size)
	{
		GameObject made = Make(name, parent);
		made.layer = layer;
		made.transform.localPosition = localPosition;
		made.AddComponent<BoxCollider>().size = size;
		return made;
	}

	// One frame at 30 frames a second, scaled by Time.timeScale: Start once for new scripts, then
	// Update, then OnGUI, on active objects.
	public void Frame()
	{
		// At timeScale 1 each frame is 1/30 s, about 0.033 s. At timeScale 0 Time.time stops, so
		// timed animations hold.
		Time.deltaTime = Time.timeScale / 30;
		Time.time += Time.deltaTime;
		// Every Start in the frame runs before any Update.
		foreach (MonoBehaviour script in Live())
			if (started.Add(script)) Call(script, "Start");
		// Live is rebuilt for each pass, so a script enabled during Start gets its Update in the
		// same frame.
		foreach (MonoBehaviour script in Live()) Call(script, "Update");
		// Clears what the last pass drew and the button counts, so Show sees only this frame's
		// OnGUI and button places start again at 1.
		GUI.BeginPass();
		foreach (MonoBehaviour script in Live()) Call(script, "OnGUI");
	}

	/// <summary>
	/// Builds a list rather than a live query, so scripts that activate or add objects during a
	/// pass don't change the set being walked.
	/// </summary>
	static List<MonoBehaviour> Live() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

	static void Call(MonoBehaviour script, string name)
	{
		try
		{
			// Private methods are found too. A script with no such method gets a null from
			// GetMethod and is skipped.
			script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
		catch (TargetInvocationException e)
		{
			// Rethrows the script's own exception with its stack trace instead of the reflection
			// wrapper.
			ExceptionDispatchInfo.Throw(e.InnerException);
		}
	}

	// Runs one typed command and returns the screen after it.
	public string Run(string command)
	{
		// Extra spaces drop out, and an empty line gives no first word, which falls to the help
		// text.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		switch (words.FirstOrDefault())
		{
			case "click":
				int place = 1;
				// A trailing number counts as the button's place only when there are at least
				// three words. "click OK 2" presses the second "OK", while "click 2" presses a
				// button labelled "2".
				bool placed = words.Length > 2 && int.TryParse(words[^1], out place);
				GUI.click = string.Join(" ", words[1..(placed ? words.Length - 1 : words.Length)]);
				GUI.clickIndex = placed ? place : 1;
				// The first frame offers the click, and a button that takes it clears GUI.click.
				// If the click is still set afterwards, no drawn button matched.
				Frame();
				if (GUI.click != null) said = "no button: " + GUI.click + "\n";
				GUI.click = null;
				// Two more frames let the effects of the press reach the screen, and the click is
				// not offered to them.
				Frame();
				Frame();
				break;
			case "wait":
				// Runs seconds times 30 frames, rounded, so "wait 0.1" runs 3 frames. It stops
				// early once a script asks to quit.
				for (int frame = (int)Math.Round(float.Parse(words[1]) * 30); frame > 0 && !Application.quitRequested; frame--) Frame();
				break;
			case "drag":
				Drag(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), new Vector3(float.Parse(words[3]), float.Parse(words[4]), 0));
				break;
			case "slide":
				// VerticalScrollbar takes the queued value once and clears it; the three frames
				// let it take effect.
				GUI.slide = float.Parse(words[1]);
				Frame();
				Frame();
				Frame();
				break;
			case "key":
				// The name matches without regard to case, and a name KeyCode lacks throws. The
				// key is held for one frame and released in the next.
				Input.heldKey = Enum.Parse<KeyCode>(words[1], true);
				Frame();
				Input.heldKey = KeyCode.None;
				Frame();
				break;
			default:
				said = "commands: click TEXT [N], wait SECONDS, drag X1 Y1 X2 Y2, slide VALUE, key NAME, quit\n";
				break;
		}
		return "--- " + command + "\n" + said + Show();
	}

	// Press at the first point, hold at the second for half a second, then let go: the mouse, or a
	// touch on Android. Screen y counts up from the bottom.
	void Drag(Vector3 from, Vector3 to)
	{
		// Runs 17 frames: frame 0 at the start point, frames 1 to 15 at the end point, and frame
		// 16 letting go. That is about half a second at timeScale 1.
		for (int frame = 0; frame <= 16; frame++)
		{
			Vector3 at = frame == 0 ? from : to;
			// A touch begins on frame 0 and moves on frames 1 to 15. No touches on frame 16 ends
			// it.
			if (android) Input.touches = frame == 16 ? new Touch[0] : new[] { new Touch { position = at, phase = frame == 0 ? TouchPhase.Began : TouchPhase.Moved } };
			else
			{
				Input.mousePosition = at;
				// The mouse reads as held only on frames 1 to 15.
				Input.mouseHeld = frame > 0 && frame < 16;
			}
			Frame();
		}
	}

	// What the last OnGUI pass drew, one control a line, a line for what the cameras show, and
	// what the scripts printed since the last screen.
	public string Show()
	{
		// Until the reticles script has a reticle, this is null and the reticle shows as off.
		Renderer reticle = game.GetComponent<reticles>().reticle?.renderer;
		// Aim up is 360 minus the camera's x angle, so an x of 350 shows 10 up and an x of 5 shows
		// -5. Right is its y angle, passed through Signed.
		string text = string.Join("\n", GUI.drawn) + "\n" + string.Format("view: {0} camera, fov {1:0.###}, aim {8:0.###} up {9:0.###} right, reticle {2}, aperture {3}, vitals {4}, fog {5}, animal {6} {7}\n",
			inspectCamera.camera.enabled ? "inspect" : "rifle", fpsCamera.camera.fieldOfView, On(reticle != null && reticle.enabled), On(apperture.enabled),
			On(vitalCamera.camera.enabled || inspectVitalCamera.camera.enabled), On(RenderSettings.fog), animal.activeAnimal, animal.isAlive == 1 ? "standing" : "down",
			Signed(360 - fpsCamera.transform.localEulerAngles.x), Signed(fpsCamera.transform.localEulerAngles.y));
		foreach (string line in MonoBehaviour.printed) text += "> " + line + "\n";
		// Clearing the printed lines makes each screen show only what was printed since the one
		// before.
		MonoBehaviour.printed.Clear();
		return text;
	}

	static string On(bool on) => on ? "on" : "off";

	/// <summary>
	/// Maps angles from 0 to 360 into -180 to 180, so 350 becomes -10.
	/// </summary>
	static float Signed(float degrees) => degrees > 180 ? degrees - 360 : degrees;
}

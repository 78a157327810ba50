// Each job of the game through the example's scene and frame loop, as a user would drive it, then
// the branches the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// StaticState resets the scripts' static fields before each test, so tests can set them directly;
/// screen keeps the text of the last command.
/// </summary>
public class JobTests : StaticState
{
	Scene scene;
	string screen;

	/// <summary>
	/// The 0.1 second wait fills screen before the test's own commands run.
	/// </summary>
	void Start(bool android = false)
	{
		scene = new Scene(android);
		Run("wait 0.1");
	}

	// Runs example commands; "click up*15" clicks 15 times.
	string Run(params string[] commands)
	{
		// For "click up*15" the split gives "click up" and 15, so the click runs fifteen times.
		// Without '*' a command runs once, and only the last screen is kept.
		foreach (string command in commands)
			for (int i = command.Contains('*') ? int.Parse(command.Split('*')[1]) : 1; i > 0; i--)
				screen = scene.Run(command.Split('*')[0]);
		return screen;
	}

	/// <summary>
	/// The wait lets the mount animation finish, since presses made while it plays are ignored.
	/// </summary>
	void Mount() => Run("click MOUNT GUN", "wait 1");

	void Fire() => Run("click FIRE", "wait 1.5");

	[Fact]
	public void Start_shows_the_demo_hud()
	{
		Start();
		Assert.Contains("[Target]\n[Scope]\n[Quick randomize]\n[Get Full Version]\nAmmo is: 223 Rem Oryx 55gr 950 m/s\n"
			+ "Dist: Wind: Move: Dir: Zero: Click:\n200 m 0 m/s 0 m/s 120 dg 100 m 0 , 0\n[MOUNT GUN]\n", screen);
		Assert.Equal(0, ShootingHud.DSwitch);
	}

	[Fact]
	public void Target_menu_sets_the_target_and_the_ammo()
	{
		Start();
		Run("click Target");
		Assert.Contains("[223 V-max 40gr 1140 m/s]\n[223 Oryx 55gr 950 m/s]\nDistance\n200 m", screen);
		// Each control gets one press: distance goes from 200 to 190, direction from 120 to 125,
		// movement from 0 to 0.2 and wind from 0 to 1. V-max sets the retardation rate to 0.41 and
		// Oryx to 0.49.
		Run("click - 1", "click + 2", "click + 3", "click + 4", "click 223 V-max 40gr 1140 m/s", "click Target");
		Assert.Contains("Ammo is: 223 Rem V-max 40gr 1140 m/s\nDist: Wind: Move: Dir: Zero: Click:\n190 m 1 m/s 0.2 m/s 125 dg", screen);
		Assert.DoesNotContain("Distance", screen);
		Assert.Equal(0.41f, pRetard.retCoefRate);
		Run("click Target", "click 223 Oryx 55gr 950 m/s", "click Target");
		Assert.Contains("Ammo is: 223 Rem Oryx 55gr 950 m/s", screen);
		Assert.Equal(0.49f, pRetard.retCoefRate);
	}

	[Fact]
	public void Target_menu_clamps_and_wraps()
	{
		Start();
		Run("click Target");
		// Distance stops at 328 × 0.9144 ≈ 299.92 at the top and at 50 at the bottom. Direction
		// wraps in steps of 5, so 5 goes to 0 and then to 355, and 355 plus 5 gives 0.
		ShootingHud.bGuiDist = 290;
		Run("click + 1*2");
		Assert.Equal(328 * 0.9144f, ShootingHud.bGuiDist, 3);
		ShootingHud.bGuiDist = 60;
		Run("click - 1*2");
		Assert.Equal(50, ShootingHud.bGuiDist);
		ShootingHud.bGuiDir = 5;
		Run("click - 2*2");
		Assert.Equal(355, ShootingHud.bGuiDir);
		Run("click + 2");
		Assert.Equal(0, ShootingHud.bGuiDir);
		// Nine steps of 0.2 would pass 1.5, so movement stops there; with the walk animation off,
		// minus leaves it as it is. Wind from 9 stops at 22.37 × 0.447 ≈ 9.9994.
		Run("click - 3", "click + 3*9");
		Assert.Equal(1.5f, animal.WalkSpeed);
		animal.IsAnimateWalk = false;
		Run("click - 3");
		Assert.Equal(1.5f, animal.WalkSpeed);
		ShootingHud.bGuiWind = 9;
		Run("click + 4*2");
		Assert.Equal(22.37f * 0.447f, ShootingHud.bGuiWind, 3);
	}

	[Fact]
	public void Scope_menu_clicks_the_turrets_and_sets_zero_and_height()
	{
		Start();
		// The net clicks are one up and one right, shown as X=1 Y=1. One up click puts about 1/180
		// in yClickSum, and the zero goes from 100 to 110 m.
		Run("click Scope", "click up*2", "click down", "click left", "click right*2", "click + 1", "click - 2");
		Assert.Contains("[up]\n[left]\nX=1 Y=1\n[right]\n[down]\nZero range\n110 m\n[-]\n[+]\nScope height\n44 mm", screen);
		Assert.Equal(0.0055555557f, pRetard.yClickSum);
		Run("click Scope");
		Assert.Contains("200 m 0 m/s 0 m/s 120 dg 110 m 1 , 1", screen);
		Run("click Scope");
		// Zero range stays within 50 to 350 m, and scope height stops at 25.4 mm.
		ShootingHud.bGuiScopeZero = 350;
		Run("click + 1");
		Assert.Equal(350, ShootingHud.bGuiScopeZero);
		ShootingHud.bGuiScopeZero = 50;
		Run("click - 1");
		Assert.Equal(50, ShootingHud.bGuiScopeZero);
		Run("click - 2*30");
		Assert.Equal(25.4f, ShootingHud.bGuiScopeH);
	}

	[Fact]
	public void Quick_randomize_sets_a_new_target_and_places_the_bushes()
	{
		Start();
		Vector3[] bushesWere = scene.bushes.Select(bush => bush.transform.position).ToArray();
		Run("click Quick randomize");
		Assert.Contains("Target randomized.", screen);
		Assert.InRange(ShootingHud.bGuiDist, 100, 290);
		Assert.InRange(ShootingHud.bGuiDir, 60, 290);
		Assert.InRange(ShootingHud.bGuiWind, -3, 3);
		Assert.InRange(animal.WalkSpeed, 0, 1.5f);
		Assert.NotEqual(bushesWere, scene.bushes.Select(bush => bush.transform.position).ToArray());
	}

	[Fact]
	public void Mounting_shows_the_scoped_view_and_ignores_presses_while_it_plays()
	{
		Start();
		// Wind is set to 1 first, so the test can see that UNMOUNT and Quick randomize, pressed
		// during the mount animation, change neither mountFlag nor the wind.
		Run("click Target", "click + 4", "click Target", "click MOUNT GUN");
		Assert.True(scene.gun.animation.isPlaying);
		Run("click UNMOUNT GUN", "click Quick randomize");
		Assert.Equal((1, 1), (ShootingHud.mountFlag, ShootingHud.bGuiWind));
		Run("wait 1");
		Assert.Contains("[FIRE]\n[UNMOUNT GUN]\n[View vitals]\nslider 2.5\n4 X ZOOM\n", screen);
		Assert.Contains("Wind: 1 m/s --->", screen);
		Assert.Contains("view: rifle camera, fov 2.5,", screen);
		Assert.Contains("reticle on, aperture on", screen);
		Run("click UNMOUNT GUN", "wait 1");
		Assert.Contains("[MOUNT GUN]", screen);
		Assert.DoesNotContain("FIRE", screen);
		Assert.Contains("fov 50", screen);
		Assert.Contains("reticle off, aperture off", screen);
	}

	[Fact]
	public void Zoom_slider_sets_the_field_of_view()
	{
		Start();
		Mount();
		// The slider sets the field of view, and the zoom shown is 10 divided by it: 2.5 gives 4X,
		// 1.25 gives 8X and 0.625 gives 16X. A slide to 4 is held at 2.5.
		Run("slide 0.625");
		Assert.Contains("16 X ZOOM", screen);
		Assert.Equal(0.625f, scene.fpsCamera.camera.fieldOfView);
		Run("slide 1.25");
		Assert.Contains("8 X ZOOM", screen);
		Run("slide 4");
		Assert.Equal(2.5f, scene.fpsCamera.camera.fieldOfView);
	}

	[Fact]
	public void Fire_kills_the_animal_that_rises_after_8_seconds()
	{
		Start();
		Mount();
		// FIRE pressed with the Target menu open only closes the menu, and pShootFlag stays 0.
		Run("click Target", "click FIRE");
		Assert.DoesNotContain("Distance", screen);
		Assert.Equal((0, 5), (pRetard.pShootFlag, logics.actionState));
		// Counting from FIRE, the outcome shows at 1.5 s, the reload and the downed animal at 4 s,
		// and the animal stands again at 8.5 s. animals[2] is the third animal and lies rolled 90
		// degrees about z.
		Fire();
		Assert.Contains("Heart shot, a clean kill.", screen);
		Assert.Contains("> hit vital", screen);
		Assert.Equal(90, scene.animals[2].transform.localEulerAngles.z, 1);
		Run("wait 2.5");
		Assert.Contains("[FIRE]", screen);
		Assert.Equal("reload", scene.game.GetComponent<AudioSource>().lastPlayed.name);
		Assert.Contains("animal 3 down", screen);
		Run("wait 4.5");
		Assert.Contains("animal 3 standing", screen);
		Assert.Equal(0, scene.animals[2].transform.localEulerAngles.z, 1);
	}

	/// <summary>
	/// Fifteen clicks up and 21 left hit the head, and 31 right hit only the body. Forty up misses,
	/// and a 400 pixel drag down of the view misses badly.
	/// </summary>
	[Theory]
	[InlineData("Head shot, a clean kill.", "click Scope", "click up*15", "click left*21", "click Scope")]
	[InlineData("Wounded, hit the body.", "click Scope", "click right*31", "click Scope")]
	[InlineData("Missed.", "click Scope", "click up*40", "click Scope")]
	[InlineData("Missed badly.", "drag 640 400 640 800")]
	public void Each_aim_gives_its_outcome(string message, params string[] aim)
	{
		Start();
		Run(aim);
		Mount();
		Fire();
		Assert.Contains(message, screen);
	}

	[Fact]
	public void A_bush_trunk_stops_the_shot_and_its_leaves_let_it_on()
	{
		Start();
		Mount();
		// At height 1 and 150 m out, the bush stops the shot. At height 0 on the same spot, the
		// shot passes and kills.
		scene.bushes[0].transform.position = new Vector3(0, 1, 150);
		Fire();
		Assert.Contains("Hit a tree.", screen);
		Assert.Equal(1, animal.isAlive);
		Run("wait 3");
		scene.bushes[0].transform.position = new Vector3(0, 0, 150);
		Fire();
		Assert.Contains("Heart shot, a clean kill.", screen);
		// Leaves just in front of the animal, met in the same frame.
		Run("wait 8");
		scene.bushes[0].transform.position = new Vector3(0, 0, 198.5f);
		Fire();
		Assert.Contains("Heart shot, a clean kill.", screen);
	}

	[Fact]
	public void A_slow_bullet_cancels_the_shot()
	{
		Start();
		// At 300 the shot is cancelled, and the time scale, 0.2 during a flight, is back to 1.
		ShootingHud.MuzzleVelocity = 300;
		Mount();
		Fire();
		Assert.Contains("Shot cancelled, bullet too slow.", screen);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Inspect_shows_the_shot_with_the_animal_that_was_shot()
	{
		Start();
		// "+ 3" makes the animal walk at 0.2 m/s. Covering 200 m in 0.26 s is about 770 m/s on
		// average, which lies between 950 at the muzzle and 618 at impact.
		Run("click Target", "click + 3", "click Target");
		Mount();
		Fire();
		Run("wait 3", "click INSPECT");
		Assert.Contains("[Back]\nDist: Wind: Move: Velocity: FlyTime: Energy: Energy loss: Drop: Wind drift: Walk drift:\n200 m 0 m/s 0.2 m/s 618 m/s 0.26 s ", screen);
		Assert.Contains("view: inspect camera", screen);
		Assert.Equal(3, animal.activeAnimal);
		// A 100 pixel sideways drag turns the inspect view about y.
		Run("drag 300 400 400 400");
		Assert.NotEqual(0, scene.inspectParent.transform.localEulerAngles.y);
		Assert.Contains("vitals on", Run("click View vitals"));
		Assert.Contains("vitals off", Run("click View vitals"));
		Run("click Back");
		Assert.Contains("[FIRE]", screen);
		Assert.Contains("view: rifle camera", screen);
		Assert.Contains("aperture on", screen);
	}

	[Fact]
	public void View_vitals_while_aiming_lasts_about_3_seconds()
	{
		Start();
		Mount();
		Assert.Contains("vitals on", Run("click View vitals"));
		Assert.Contains("vitals on", Run("wait 2"));
		Assert.Contains("vitals off", Run("wait 1"));
	}

	[Fact]
	public void Look_around_turns_within_limits_scrolls_menus_sways_and_kicks()
	{
		Start();
		// A drag of 640 pixels right and 400 down reads as 1.5 up and 1 right. In the Target menu,
		// a 100 pixel drag at x 300 scrolls the animal list to 100, while one at x 900 leaves the
		// landscape list at 0.
		Run("drag 640 400 1280 800");
		Assert.Contains("aim 1.5 up 1 right", screen);
		Run("click Target", "drag 300 400 300 500", "drag 900 400 900 500", "click Target");
		Assert.Equal((100f, 0f), (ShootingHud.scrollPosAnimal.y, ShootingHud.scrollPosLandscape.y));
		Mount();
		Quaternion aim = scene.fpsCamera.transform.localRotation;
		// While mounted, the camera sways by itself within 0.5 s, and FIRE kicks the field of view
		// away from 2.5.
		Run("wait 0.5");
		Assert.NotEqual(aim, scene.fpsCamera.transform.localRotation);
		Run("click FIRE");
		Assert.NotEqual(2.5f, scene.fpsCamera.camera.fieldOfView);
	}

	[Fact]
	public void Android_drags_by_touch_opens_the_store_and_quits_on_back()
	{
		Start(android: true);
		Run("drag 640 400 700 400");
		Assert.NotEqual(0, scene.fpsCamera.transform.localEulerAngles.y);
		Run("click Get Full Version", "click buttHs");
		Assert.Contains("> OpenURL market://details?id=com.example.huntsim", screen);
		Run("key Escape");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Get_full_version_opens_and_closes_the_list()
	{
		Start();
		Run("click Get Full Version");
		Assert.Contains("[IN FULL VERSION: Imperial & metric units 500m range", screen);
		// Off Android, buttHs only closes the list, and Escape requests no quit.
		Run("click buttHs");
		Assert.DoesNotContain("IN FULL VERSION", screen);
		Assert.DoesNotContain("OpenURL", screen);
		Run("click Get Full Version", "click Get Full Version", "key Escape");
		Assert.DoesNotContain("IN FULL VERSION", screen);
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void Hunt_challenge_runs_from_its_flags_and_restores_the_settings()
	{
		Start();
		// The two flags and one short wait start the challenge. The animal is 2 to 7, scored at
		// ten times its number, and the distance runs from 150 / 0.9144 ≈ 164 to 450 / 0.9144 ≈
		// 492.
		ShootingHud.huntModeFlag = 1;
		ShootingHud.switchToHuntFlag = 1;
		Run("wait 0.1");
		Assert.Contains("Hunt challenge started.", screen);
		Assert.Equal((3, 1, 1), (logics.mainState, HuntChallenge.HuntActiveFlag, writeScore.totalEntries));
		Assert.InRange(animal.activeAnimal, 2, 7);
		Assert.InRange(ShootingHud.bGuiDist, 150 / 0.9144f, 450 / 0.9144f);
		Assert.Equal(animal.activeAnimal * 10, animal.animalTypeScore);
		// A steady target, so that the shot kills.
		ShootingHud.bGuiDist = 200;
		ShootingHud.bGuiDir = randomAnim.randomDirValue = 120;
		ShootingHud.bGuiWind = randomAnim.fixedWind = 0;
		Run("wait 10");
		Mount();
		Fire();
		Assert.Contains("Heart shot, a clean kill.", screen);
		Assert.Equal((1, 1, 1), (writeScore.shotFired, writeScore.totalKill, HuntChallenge.hasShotFlag));
		// The time left at the shot, kept until the score.
		Run("wait 6.5");
		Assert.InRange(HuntChallenge.gTimer, 78, 79);
		// About 7 s after the outcome the challenge ends. It brings back animal 3 and a HUD
		// reading 199 m, 0 m/s, 0 m/s and 120 dg, and it saves the best score.
		Run("wait 0.5");
		Assert.Contains("Hunt challenge ended.", screen);
		Assert.Equal((0, 0, 3), (logics.mainState, HuntChallenge.HuntActiveFlag, animal.activeAnimal));
		Assert.Contains("199 m 0 m/s 0 m/s 120 dg", screen);
		Assert.True(HuntChallenge.gSumBest > 0);
		Assert.Equal(HuntChallenge.gSumBest, PlayerPrefs.GetFloat("savedHighScore"));
	}

	[Fact]
	public void Hunt_wind_wanders_within_two_of_its_fixed_wind()
	{
		Start();
		// A fixed seed keeps the wander repeatable. Over 3600 frames from a fixed wind of 4, the
		// peak stays at most 6.05, which is two above it plus a little margin.
		UnityEngine.Random.seed = 1;
		ShootingHud.huntModeFlag = 1;
		ShootingHud.bGuiWind = randomAnim.fixedWind = 4;
		float highest = 0;
		for (int frame = 0; frame < 120 * 30; frame++)
		{
			scene.Frame();
			highest = Math.Max(highest, ShootingHud.bGuiWind);
		}
		Assert.InRange(highest, 4, 6.05f);
	}

	[Fact]
	public void Scores_load_at_start_reset_and_outlive_the_run()
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.SetInt("savedTotalKill", 4);
		PlayerPrefs.SetFloat("savedHighScore", 12.5f);
		// Restore puts the static fields back to their start values, so the file is named again
		// and loaded before the scene starts. The scene must then read 4 kills and a best of 12.5.
		PlayerPrefs.file = file;
		PlayerPrefs.Save();
		Restore();
		PlayerPrefs.file = file;
		PlayerPrefs.Load();
		Start();
		Assert.Equal((4, 12.5f), (writeScore.totalKill, HuntChallenge.gSumBest));
		// The reset zeroes the kills and the best score, both in memory and in the saved prefs.
		writeScore.ResetFlag = 1;
		Run("wait 0.1");
		Assert.Equal((0, 0f, 0), (writeScore.totalKill, HuntChallenge.gSumBest, PlayerPrefs.GetInt("savedTotalKill")));
		File.Delete(file);
	}

	[Fact]
	public void Reticle_is_built_for_its_state_shown_while_aiming_and_scaled_in_the_second_plane()
	{
		// This is set before Start because the reticle is built with the scene. State 2 gives a
		// MILDOT_STD_SFP clone, which stays hidden until the gun is mounted.
		reticles.reticleState = 2;
		Start();
		GameObject reticle = scene.game.GetComponent<reticles>().reticle;
		Assert.Equal("MILDOT_STD_SFP(Clone)", reticle.name);
		Assert.Equal("ReticleParent", reticle.transform.parent.gameObject.name);
		Assert.False(reticle.renderer.enabled);
		Mount();
		Assert.True(reticle.renderer.enabled);
		// With FocalTypeFlag 2 the reticle scales with the field of view, so 1.25 / 2.5 gives 0.5.
		ShootingHud.FocalTypeFlag = 2;
		Run("slide 1.25");
		Assert.Equal(0.5f, reticle.transform.localScale.x, 3);
	}

	[Fact]
	public void An_incline_turns_on_fog_and_the_grid_and_hides_the_grass()
	{
		Start();
		// An angle of 5 with envRenderCheck set turns the fog on, shows the grid and hides every
		// active grassRender object. The Target menu turns the fog off while it is open.
		ShootingHud.bGuiVertAngle = 5;
		logics.envRenderCheck = 1;
		Run("wait 0.1");
		Assert.Contains("fog on", screen);
		Assert.True(scene.vAngleGrid.renderer.enabled);
		Assert.All(GameObject.FindGameObjectsWithTag("grassRender"), grass => Assert.False(grass.renderer.enabled));
		Run("click Target");
		Assert.Contains("fog off", screen);
		Run("click Target");
		Assert.Contains("fog on", screen);
	}

	[Fact]
	public void Retard_bullet_flies_from_its_flags_and_falls_half_g_t_squared()
	{
		Start();
		// The two flags start a flight without any HUD button. The drop is -g/2 × t², about -1.226
		// m at t = 0.5, and the flight runs at time scale 0.2.
		retard.bulletToChamberFlag = 1;
		retard.shootFlag = 1;
		variables.wind = 2;
		retard bullet = scene.game.GetComponent<retard>();
		while (retard.bulletTimer < 0.5f) scene.Frame();
		Assert.Equal(-9.80665f / 2 * retard.bulletTimer * retard.bulletTimer, bullet.bulletTransDown, 3);
		// The drift is the wind times the lag behind a flight in vacuum, at the muzzle velocity in m/s.
		Assert.Equal(2 * (retard.bulletTimer - bullet.rayPos1.z / (1135 * 0.3048f)), bullet.windDrift, 3);
		Assert.Equal(0.2f, Time.timeScale);
		while (retard.shootFlag == 1) scene.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("ft/sec", Run("wait 0"));
		// A reload flies the next bullet from the chamber again.
		retard.bulletToChamberFlag = 1;
		retard.shootFlag = 1;
		scene.Frame();
		// shootFlag is still 1 one frame later, which shows that a new flight has started.
		Assert.Equal(1, retard.shootFlag);
	}

	[Fact]
	public void ScetchBook_prints_celsius_as_fahrenheit_and_vitalTransform_follows_its_vital()
	{
		Start();
		// The sketch prints -19 × 9/5 + 32 = -2.2. The follower takes the third animal's position
		// and its y rotation of 120.
		new GameObject("sketch").AddComponent<scetchBook>();
		vitalTransform follower = new GameObject("follower").AddComponent<vitalTransform>();
		follower.vital = scene.animals[2].transform;
		Run("wait 1.1");
		Assert.Contains("> C=-19 F=-2.2", screen);
		Assert.Equal(scene.animals[2].transform.position, follower.transform.position);
		Assert.Equal(120, follower.transform.rotation.eulerAngles.y, 3);
	}
}

// The five scripts the first commit used but did not hold, each through its own Update, and the
// drag table of retard; no scene.
using System;
using UnityEngine;
using Xunit;

public class ScriptTests : StaticState
{
	[Fact]
	public void Animal_sets_up_the_selected_animal_and_lays_it_down()
	{
		// animalSelect counts from 1, so 2 picks animals[1]: only that animal stays active,
		// isAlive goes to 1 and the score is animalTypeScores[1] = 20.
		GameObject[] animals = { new GameObject("1"), new GameObject("2") };
		animal script = new GameObject("animal").AddComponent<animal>();
		script.animals = animals;
		script.animalTypeScores = new[] { 10, 20 };
		animal.animalSelect = 2;
		animal.isAlive = 0;
		script.Update();
		Assert.Equal((false, true), (animals[0].activeSelf, animals[1].activeSelf));
		Assert.Equal((2, 1, 20, 0), (animal.activeAnimal, animal.isAlive, animal.animalTypeScore, animal.setupAnimal));
		// switchRagdoll lays the animal 90 degrees about z and then clears itself; setupAnimal
		// stands the animal up again.
		animal.switchRagdoll = 1;
		script.Update();
		Assert.Equal(90, animals[1].transform.localEulerAngles.z, 3);
		Assert.Equal(0, animal.switchRagdoll);
		animal.setupAnimal = 1;
		script.Update();
		Assert.Equal(0, animals[1].transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void Environment_turns_and_puts_on_the_selected_landscape()
	{
		GameObject land = new GameObject("land");
		land.AddComponent<Renderer>();
		Texture2D[] textures = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		environment script = new GameObject("environment").AddComponent<environment>();
		script.landscapes = new[] { land };
		script.landscapeTextures = textures;
		// Two Updates at 2 each give 4 degrees. envTexSelector also counts from 1, so 3 picks
		// textures[2], and the choice is kept in envTexSelectorWas.
		environment.envRotation = 2;
		script.Update();
		script.Update();
		Assert.Equal(4, script.transform.localEulerAngles.y, 3);
		Assert.Same(textures[0], land.renderer.material.mainTexture);
		environment.envTexSelector = 3;
		script.Update();
		Assert.Same(textures[2], land.renderer.material.mainTexture);
		Assert.Equal(3, environment.envTexSelectorWas);
	}

	[Fact]
	public void Bushes_go_on_the_circle_and_are_hidden_and_shown()
	{
		GameObject[] bushes = { new GameObject("a"), new GameObject("b") };
		envBushCircle script = new GameObject("circle").AddComponent<envBushCircle>();
		script.transform.position = new Vector3(0, 0, 100);
		script.bushes = bushes;
		// Every bush lands 10 from the centre and randomizeTrees is cleared. treeCullState 1 hides
		// the bushes, and -1 shows them and resets the state to 0.
		script.radius = 10;
		script.Update();
		Assert.All(bushes, bush => Assert.Equal(10, Vector3.Distance(bush.transform.position, script.transform.position), 3));
		Assert.Equal(0, envBushCircle.randomizeTrees);
		envBushCircle.treeCullState = 1;
		script.Update();
		Assert.All(bushes, bush => Assert.False(bush.activeSelf));
		envBushCircle.treeCullState = -1;
		script.Update();
		Assert.All(bushes, bush => Assert.True(bush.activeSelf));
		Assert.Equal(0, envBushCircle.treeCullState);
	}

	[Fact]
	public void DebugText_shows_the_state_message_and_adds_the_note()
	{
		debugText script = new GameObject("console").AddComponent<debugText>();
		// The message and the note are joined by a newline, and both states go back to 0.
		// EMPTYTEXT gives an empty text.
		debugText.debugState = (int)DebugEnum.HITHEART;
		debugText.debugNoteState = (int)DebugNoteEnum.LOWENERGY;
		script.Update();
		Assert.Equal("Heart shot, a clean kill.\nHigh energy loss at impact.", debugText.textContent);
		Assert.Equal((0, 0), (debugText.debugState, debugText.debugNoteState));
		debugText.debugState = (int)DebugEnum.EMPTYTEXT;
		script.Update();
		Assert.Equal("", debugText.textContent);
	}

	[Fact]
	public void Functions_turns_the_fog_off_while_a_menu_is_open()
	{
		functions script = new GameObject("functions").AddComponent<functions>();
		RenderSettings.fog = true;
		// dampLight 1 turns the fog off, and 2 turns it back on and clears the flag.
		functions.dampLight = 1;
		script.Update();
		Assert.False(RenderSettings.fog);
		functions.dampLight = 2;
		script.Update();
		Assert.True(RenderSettings.fog);
		Assert.Equal(0, functions.dampLight);
	}

	[Fact]
	public void Drag_retardation_takes_the_band_of_its_function()
	{
		// G1 at 2900 expects 0.0014537215 × v^1.675 and G7 at 2000 expects 0.0023335596 ×
		// v^1.5269392, each divided by the second argument, within 0.01 percent. Function 3
		// returns -1.
		double g1 = retard.ComputeDragRetardation(1, 0.5, 2900);
		Assert.InRange(g1 / (0.0014537215 * Math.Pow(2900, 1.675) / 0.5), 0.9999, 1.0001);
		double g7 = retard.ComputeDragRetardation(7, 0.3, 2000);
		Assert.InRange(g7 / (0.0023335596 * Math.Pow(2000, 1.5269392) / 0.3), 0.9999, 1.0001);
		Assert.Equal(-1, retard.ComputeDragRetardation(3, 0.5, 2900));
	}
}

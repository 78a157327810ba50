/*
 * Shows one animal at a time and lays it down when shot, driven by static flags that other scripts
 * set. When setupAnimal is 1, Update activates only the animal numbered animalSelect (counted from
 * 1), stands it upright, marks it alive, takes its score and clears the flag. When switchRagdoll
 * is 1, it turns the active animal 90 degrees about z.
 */
using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class animal : MonoBehaviour
{
	[System.NonSerialized] public static float WalkSpeed = 0.0f;
	[System.NonSerialized] public static float MaxWalkSpeed = 1.5f;
	[System.NonSerialized] public static int isAlive = 1;
	[System.NonSerialized] public static int setupAnimal = 1;
	[System.NonSerialized] public static int animalSelect = 1;
	[System.NonSerialized] public static int activeSimulatorAnimal = 1;
	[System.NonSerialized] public static int activeAnimal = 1;
	[System.NonSerialized] public static bool IsAnimateWalk = true;
	[System.NonSerialized] public static bool wasShotAt = false;
	[System.NonSerialized] public static int switchRagdoll = 0;
	[System.NonSerialized] public static int getHitData = 0;
	[System.NonSerialized] public static int animalTypeScore = 0;
	public GameObject[] animals;	//Animal 1 is the first element.
	public int[] animalTypeScores;

	public void Start () {}

	public void Update () {
		//-- set up the selected animal, standing and alive ~~~
		if(setupAnimal == 1) {
			activeAnimal = animalSelect;
			for(int i = 0; i < animals.Length; i++) {
				// With animalSelect 3, only animals[2] stays active and the other six are hidden.
				animals[i].SetActive(i + 1 == activeAnimal);
			}
			animals[activeAnimal - 1].transform.localRotation = Quaternion.Euler(0, 0, 0);
			isAlive = 1;
			// The score array is read at activeAnimal - 1, the same index as animals, so it needs
			// at least as many entries.
			animalTypeScore = animalTypeScores[activeAnimal - 1];
			setupAnimal = 0;
		}
		//-- lay the shot animal down ~~~
		if(switchRagdoll == 1) {
			animals[activeAnimal - 1].transform.localRotation = Quaternion.Euler(0, 0, 90);
			switchRagdoll = 0;
		}
	}
}

/*
 * Places the bushes on a circle around this object and hides or shows them, each on a one-shot
 * static flag that Update clears after acting.
 */
using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class envBushCircle : MonoBehaviour
{
	[System.NonSerialized] public static int randomizeTrees = 1;
	[System.NonSerialized] public static int treeCullState = 0;
	public GameObject[] bushes;
	public float radius = 10.0f;

	public void Start () {}

	public void Update () {
		//-- place each bush at a random point of the circle ~~~
		if(randomizeTrees == 1) {
			for(int i = 0; i < bushes.Length; i++) {
				float angle = Random.Range(0.0f, 2 * Mathf.PI);
				// Each bush takes its own random angle, so two bushes can land close together.
				// Angle 0 puts a bush at radius units along x, at this object's height.
				bushes[i].transform.position = transform.position + new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
			}
			randomizeTrees = 0;
		}
		//-- hide (1) or show (-1) the bushes ~~~
		if(treeCullState != 0) {
			for(int i = 0; i < bushes.Length; i++) {
				bushes[i].SetActive(treeCullState == -1);
			}
			treeCullState = 0;
		}
	}
}

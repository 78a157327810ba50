using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class environment : MonoBehaviour
{
	[System.NonSerialized] public static float envRotation = 0.0f;
	[System.NonSerialized] public static int envTexSelector = 1;
	[System.NonSerialized] public static int envTexSelectorWas = 0;
	public GameObject[] landscapes;
	public Texture2D[] landscapeTextures;	//Texture 1 is the first element.

	public void Start () {}

	public void Update () {
		//-- turn the landscape with the animal's walk ~~~
		Vector3 angles = transform.localEulerAngles;
		// envRotation is added every frame without Time.deltaTime, so it is in degrees per frame.
		angles.y += envRotation;
		transform.localEulerAngles = angles;
		
		//-- apply a new landscape texture ~~~
		if(envTexSelector != envTexSelectorWas) {
			for(int i = 0; i < landscapes.Length; i++) {
				landscapes[i].renderer.material.mainTexture = landscapeTextures[envTexSelector - 1];
			}
			envTexSelectorWas = envTexSelector;
		}
	}
}

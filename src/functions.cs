using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class functions : MonoBehaviour
{
	[System.NonSerialized] public static int dampLight = 0;	//1 = a menu opens, 2 = the menu closes.
	private bool fogWas = false;

	public void Start () {}

	public void Update () {
		//-- damp the fog while a menu is open ~~~
		if(dampLight == 1) {
			fogWas = RenderSettings.fog;
			RenderSettings.fog = false;
			dampLight = 0;
		}
		//-- restore it when the menu closes ~~~
		if(dampLight == 2) {
			RenderSettings.fog = fogWas;
			dampLight = 0;
		}
	}
}

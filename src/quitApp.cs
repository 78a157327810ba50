/*
 * On Android only, quits the application while Escape, which the back button reports, is held.
 */
using UnityEngine;


[System.Serializable]
public class quitApp : MonoBehaviour {

	int osType;

	public void Start ()
	{

		if(Application.platform == RuntimePlatform.Android)
			osType = 1;
	}
	
	public void Update ()
	{
		if(osType == 1)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}
}

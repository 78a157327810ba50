using System;
using UnityEngine;

[Serializable]
public class scetchBook : MonoBehaviour
{
	private float varIn = -20;
	private float pVarOut = -20;
	private float unit = 1;
	private float timerTrigger;
	// Use this for initialization
	public virtual void Start ()
	{
		unit = 1;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		timerTrigger += Time.deltaTime;
		// Raises the Celsius value by one every second. For example, -20 C prints as -4 F.
		if (timerTrigger > 1) {
			varIn += 1;
			timerTrigger = 0;
		}
		pVarOut = varIn * 9 / 5 + 32;
		print ("C=" + varIn + " F=" + pVarOut);
	}
}

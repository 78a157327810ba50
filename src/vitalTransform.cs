/*
 * Each frame copies the world position and rotation of the vital transform onto this object, so it
 * follows vital without being its child.
 */
using System;
using UnityEngine;

[Serializable]
public class vitalTransform : MonoBehaviour
{
	public Transform vital;
	private Vector3 pos;
	private Vector3 rot;
	private Vector3 scale;
	public float locScale;
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		pos = vital.transform.position;
		rot = vital.transform.rotation.eulerAngles;
		transform.position = pos;
		Quaternion currentRotation = transform.rotation;
		currentRotation.eulerAngles = rot;
		transform.rotation = currentRotation;
	}
}

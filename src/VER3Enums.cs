/*
 * Declares serializable enums that name integer codes for debug events and notes, main and
 * secondary play states, reticle styles and gun animation steps. Each member has an explicit
 * value, so reordering members keeps its code.
 */
using System;
using UnityEngine;
[Serializable] 
public enum DebugEnum
{
	TERMINATE = 0,
	HITTREE = 1,
	HITHEART = 2,
	HITHEAD = 3,
	MISSED = 4,
	WOUNDED = 5,
	MISSEDBADLY = 6,
	CANCELSHOT = 7,
	CANCELSCOPEROT = 8,
	HUNTSTARTED = 9,
	RANDOMIZED = 10,
	HUNTENDED = 11,
	EMPTYTEXT = 12,
	NOPREDEFAMMO = 13,
	
}

[Serializable]
public enum DebugNoteEnum
{
	TERMINATE = 0,
	LOWVELOCITY = 1,
	LOWENERGY = 2,
}

[Serializable]
public enum MainEnum
{
	MAIN = 0,
	AIMING = 1,
	INSPECTING = 2,
	HUNTING = 3,
}

[Serializable]
public enum ReticleEnum
{
	/// <summary>
	/// These four values line up with the reticleState checks in reticles.Update, 0 through 3.
	/// </summary>
	GE_NR_FOUR_STD = 0,
	MILDOT_STD_FFP = 1,
	MILDOT_STD_SFP = 2,
	RAPID_Z_6 = 3,
}

[Serializable]
public enum SecondEnum
{
	TERMINATE = 0,
	IDLE = 1,
	INMENU = 2,
	PLAY_MOUNT = 3,
	MOUNTING = 4,
	MOUNTED = 5,
	FIRE = 6,
	SHOOTING = 7,
	PLAY_RELOAD = 8,
	RELOADING = 9,
	PLAY_UNMOUNT = 10,
	UNMOUNTING = 11,
}

[Serializable]
public enum gunAnimEnum
{
	TERMINATE = 0,
	MOUNT = 1,
	RELOAD = 2,
	UNMOUNT = 3,
}

/*
 * Turns the message codes that other scripts put in debugState and debugNoteState into the text in
 * textContent. Update writes the message first, then appends the note on a new line. It then sets
 * each state back to TERMINATE, so the text stays until a new code arrives.
 */
using UnityEngine;

//--------------------------- variables ---------------------------
[System.Serializable]
public class debugText : MonoBehaviour
{
	[System.NonSerialized] public static int debugState = 0;
	[System.NonSerialized] public static int debugNoteState = 0;
	[System.NonSerialized] public static string textContent = "";

	public void Start () {}

	public void Update () {
		//-- gun console message ~~~
		if(debugState != (int)DebugEnum.TERMINATE) {
			// A code with no case here, other than TERMINATE, clears the text.
			switch((DebugEnum)debugState) {
				case DebugEnum.HITTREE: textContent = "Hit a tree."; break;
				case DebugEnum.HITHEART: textContent = "Heart shot, a clean kill."; break;
				case DebugEnum.HITHEAD: textContent = "Head shot, a clean kill."; break;
				case DebugEnum.MISSED: textContent = "Missed."; break;
				case DebugEnum.WOUNDED: textContent = "Wounded, hit the body."; break;
				case DebugEnum.MISSEDBADLY: textContent = "Missed badly."; break;
				case DebugEnum.CANCELSHOT: textContent = "Shot cancelled, bullet too slow."; break;
				case DebugEnum.CANCELSCOPEROT: textContent = "Zero range past the scope's adjustment."; break;
				case DebugEnum.HUNTSTARTED: textContent = "Hunt challenge started."; break;
				case DebugEnum.RANDOMIZED: textContent = "Target randomized."; break;
				case DebugEnum.HUNTENDED: textContent = "Hunt challenge ended."; break;
				case DebugEnum.NOPREDEFAMMO: textContent = "No predefined ammo."; break;
				default: textContent = ""; break;
			}
			debugState = (int)DebugEnum.TERMINATE;
		}
		//-- note added below the message ~~~
		if(debugNoteState != (int)DebugNoteEnum.TERMINATE) {
			// Because the note is appended after the message in the same Update, a note set
			// together with a message follows it. A note set alone is added to whatever text is
			// already there.
			if(debugNoteState == (int)DebugNoteEnum.LOWVELOCITY) {textContent = textContent + "\nLow velocity at impact.";}
			if(debugNoteState == (int)DebugNoteEnum.LOWENERGY) {textContent = textContent + "\nHigh energy loss at impact.";}
			debugNoteState = (int)DebugNoteEnum.TERMINATE;
		}
	}
}

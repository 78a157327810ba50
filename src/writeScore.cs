/*
 * Keeps lifetime shooting statistics in static fields and persists them with PlayerPrefs. Start
 * restores each stored value whose key exists and leaves the defaults otherwise. Update acts on
 * two one-shot flags. HuntChallenge.calculateScore recomputes shots, last and best score and hit
 * rating, then saves them. ResetFlag writes zeros and fixed log-time values to the stored keys and
 * clears the in-memory totals and HuntChallenge sums.
 */
using System;
using UnityEngine;

[Serializable]
public class writeScore : MonoBehaviour
{
	[NonSerialized]
	public static int shotFired = 0;
	[NonSerialized]
	public static int totalKill = 0;
	[NonSerialized]
	public static int totalMiss = 0;
	[NonSerialized]
	public static int totalEntries = 0;
	[NonSerialized]
	public static float hitScore;
	[NonSerialized]
	public static float lastShotScore = 0;
	[NonSerialized]
	public static float bestShotScore = 0;
	[NonSerialized]
	public static float shotRating = 0;
	[NonSerialized]
	public static int ResetFlag;
	public virtual void Start ()
	{
		if (PlayerPrefs.HasKey("savedShotFired")) {
			shotFired = PlayerPrefs.GetInt("savedShotFired");
		}
		if (PlayerPrefs.HasKey("savedTotalKill")) {
			totalKill = PlayerPrefs.GetInt("savedTotalKill");
		}
		if (PlayerPrefs.HasKey("savedTotalMiss")) {
			totalMiss = PlayerPrefs.GetInt("savedTotalMiss");
		}
		if (PlayerPrefs.HasKey("savedTotalEntries")) {
			totalEntries = PlayerPrefs.GetInt("savedTotalEntries");
		}
		if (PlayerPrefs.HasKey("savedShotRating")) {
			shotRating = PlayerPrefs.GetFloat("savedShotRating");
		}
		if (PlayerPrefs.HasKey("savedBestShotScore")) {
			bestShotScore = PlayerPrefs.GetFloat("savedBestShotScore");
		}
		if (PlayerPrefs.HasKey("savedHighScore")) {
			HuntChallenge.gSumBest = PlayerPrefs.GetFloat("savedHighScore");
		}
	}
	
	public virtual void OnGUI ()
	{
	}
	
	public virtual void Update ()
	{
		// calculate score
		if (HuntChallenge.calculateScore == 1) {
			// Shots are derived from misses plus kills rather than counted. For example, 3 kills
			// and 1 miss give 4 shots and a rating of 0.75. With no kills or misses, the float
			// division is 0/0 and yields NaN.
			shotFired = totalMiss + totalKill;
			lastShotScore = HuntChallenge.potensialScore * hitScore;
			shotRating = ((totalKill * 1.0f) / shotFired);
			// Within this class, the best score only rises here, and only ResetFlag lowers it.
			if (lastShotScore > bestShotScore) {
				bestShotScore = lastShotScore;
			}
			// Five keys are written here; savedTotalEntries and savedHighScore are left as they
			// are.
			PlayerPrefs.SetInt("savedShotFired", shotFired);
			PlayerPrefs.SetInt("savedTotalKill", totalKill);
			PlayerPrefs.SetInt("savedTotalMiss", totalMiss);
			PlayerPrefs.SetFloat("savedShotRating", shotRating);
			PlayerPrefs.SetFloat("savedBestShotScore", bestShotScore);
			HuntChallenge.calculateScore = 0;
		}
		if (ResetFlag == 1) {
			PlayerPrefs.SetInt("savedShotFired", 0);
			PlayerPrefs.SetInt("savedTotalKill", 0);
			PlayerPrefs.SetInt("savedTotalMiss", 0);
			PlayerPrefs.SetInt("savedTotalEntries", 0);
			PlayerPrefs.SetFloat("savedShotRating", 0);
			PlayerPrefs.SetFloat("savedBestShotScore", 0);
			PlayerPrefs.SetFloat("savedHighScore", 0);
			PlayerPrefs.SetInt("logTimeYearEnded", 2012);
			PlayerPrefs.SetInt("logTimeDayOfYearEnded", 1);
			PlayerPrefs.SetInt("logTimeHourEnded", 1);
			HuntChallenge.gSumBest = 0;
			HuntChallenge.gSumAccum = 0;
			HuntChallenge.gSumCurrent = 0;
			shotFired = 0;
			totalKill = 0;
			totalMiss = 0;
			lastShotScore = 0;
			bestShotScore = 0;
			totalEntries = 0;
			shotRating = 0;
			ResetFlag = 0;
		}
	}
}

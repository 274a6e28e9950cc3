/*
 * Lists play-time milestones and their labels, and tells whether the milestone after the last one
 * achieved has been passed.
 */
using UnityEngine;
using NFH.Tools;

public class TimeMilestones : MonoBehaviour {
	
	/// <summary>
	/// Paired by index with timeMilestonesNames, e.g. 300 with "0005 min" and 3600 with "h: 1h".
	/// </summary>
	public static int[] timeMilestones = new int[] { 300,600,900,1200,1800,2400,3000,3600,4800,6000,7200,9000,10800,14400,21600,28800,36000,72000,180000,360000 };
	public static string[] timeMilestonesNames = new string[] { "0005 min", "0010 min", "0015 min", "0020 min", "0030 min", "0040 min", "0050 min", "h: 1h", "h:1h 20 min", "h: 001h 40 min", "h: 002h", "h: 002,5h", "h: 003h", "h: 004h", "h: 006h", "h: 008h", "h: 010h", "h: 020h", "h: 050h", "h: 100h" };
	
	public static bool getNextMilestonePassed(int lastMilestoneAchieved, int timePlayed){
		
		StaticHelpers.Log("TimeMilestones.getNextMilestone : " + lastMilestoneAchieved + " timePlayed: " + timePlayed);
		// Negative input means none achieved, so -5 checks entry 0 (300); the test is strict, so
		// timePlayed 300 gives false and 301 gives true.
		if(lastMilestoneAchieved < 0) lastMilestoneAchieved = -1;
		lastMilestoneAchieved++;
		// After the last entry (index 19) there is no next milestone, so the result is false.
		if(lastMilestoneAchieved >= timeMilestones.Length) return false;
		
		if( timeMilestones[lastMilestoneAchieved] < timePlayed){
			return true;
		}
		
		return false;

	}
	
	public static int getMilestoneTime(int index){
		return timeMilestones[index];
	}
	
	public static string getMilestoneName(int index){
		return timeMilestonesNames[index];
	}
}

using UnityEngine;

/// <summary>
/// Challenge time limits in seconds, three per level, laid out as in MedalReferenceScript:
/// timers[3 * (level - 1)] wood, then iron, then gold.
/// </summary>
public class ChallengeReferenceScript : MonoBehaviour {

	public int[] timers;

	/// <summary>
	/// The level's three limits, or null past the last level.
	/// </summary>
	public int[] GetTimer(int level){
		if(level < 1 || level * 3 > timers.Length)
			return null;

		return new int[] { timers[(level - 1) * 3], timers[(level - 1) * 3 + 1], timers[(level - 1) * 3 + 2] };
	}
}

using UnityEngine;

/// <summary>
/// Medal time limits in seconds, three per level: timers[3 * (level - 1)] wood, then iron, then
/// gold. Lower is better.
/// </summary>
public class MedalReferenceScript : MonoBehaviour {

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

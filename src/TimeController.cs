/*
 * Ramps Time.timeScale down to 0.1 or back up to 1 over real time. A new request cancels any ramp
 * in progress.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour
{
	private const float SLOW_MO_DURATION_FREEZE = 0.75f;
	private const float SLOW_MO_DURATION_UNFREEZE = 0.5f;
	private const float MIN_TIME_SCALE = 0.1f;
	
	//--------------------------------------------//

	private float startTime;

	//--------------------------------------------//

	public void	slowMoFreezeTime()
	{
		// This also stops any other coroutine running on this component.
		StopAllCoroutines();
		StartCoroutine(slowMo(true));
	}

	//--------------------------------------------//

	public void slowMoUnFreezeTime()
	{
		StopAllCoroutines();
		StartCoroutine(slowMo(false));
	}

	//--------------------------------------------//

	IEnumerator slowMo(bool FreezeTime)
	{
		float freezeDuration = SLOW_MO_DURATION_FREEZE;

		if (!FreezeTime)
		{
			freezeDuration = SLOW_MO_DURATION_UNFREEZE;
		}
		
		// A new transition stops the running one first, so only one coroutine sets timeScale.
		startTime = Time.realtimeSinceStartup;
		
		// Uses real time so that the slowdown being applied doesn't stretch the ramp's own length.
		while (Time.realtimeSinceStartup < startTime + freezeDuration)
		{
			if (FreezeTime)
			{
				// The ramp is linear: halfway, at 0.375 s, the scale is 1 + (0.1 - 1) * 0.5 =
				// 0.55.
				Time.timeScale = Mathf.Lerp(1, MIN_TIME_SCALE, (Time.realtimeSinceStartup - startTime) / freezeDuration);
			}
			else
			{
				Time.timeScale = Mathf.Lerp(MIN_TIME_SCALE, 1, (Time.realtimeSinceStartup - startTime) / freezeDuration);
			}
			yield return null;		// next frame
		}
		
		// set slow mo ended values
		if (FreezeTime)
		{
			// The loop stops before reaching the target, so the end value is set here.
			Time.timeScale = MIN_TIME_SCALE;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
}

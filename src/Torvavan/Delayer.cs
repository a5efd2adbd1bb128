/*
 * Runs one callback after a delay, checking Time.time each frame in Update; a new DelayedCall
 * replaces any pending one.
 */
using UnityEngine;
namespace Torvavan
{
	public class Delayer : MonoBehaviour
	{
		public bool IsActive = false;
		public float DoneTime = 0;
		public DoneCallback DoneCallbackFunction;
		
		public void Update()
		{
			if (IsActive && Time.time >= DoneTime)
			{
				// IsActive is cleared before the callback runs, so the callback may schedule a new
				// call.
				IsActive = false;
				if (DoneCallbackFunction != null)
				{
					DoneCallbackFunction();
				}
			}
		}
		
		public void DelayedCall(float duration, DoneCallback callback)
		{
			IsActive = true;
			DoneTime = Time.time + duration;
			DoneCallbackFunction = callback;
		}
		
		public void Cancel(bool applyCallbackAnyway = false)
		{
			// With applyCallbackAnyway set, a pending callback runs at once; otherwise it is
			// dropped.
			if (applyCallbackAnyway && IsActive)
			{
				IsActive = false;
				if (DoneCallbackFunction != null)
				{
					DoneCallbackFunction();
				}
			}
			else
			{
				IsActive = false;
			}
		}
	}
}

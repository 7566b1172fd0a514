/*
 * Runs an action once after a delay by starting a coroutine on the shared Timer instance.
 */
using System.Collections;
using MeldeFen.TK2DEasyBinding.MonoView;


namespace Assets.Scripts.Utils
{
	public class Timer : AbstractLazySingleton<Timer>
	{
		public void DoAfterTime(float seconds, System.Action action)
		{
			StartCoroutine(ExecuteAfterTime(seconds, action));
		}

		IEnumerator ExecuteAfterTime(float seconds, System.Action action)
		{
			// WaitForSeconds uses scaled time, so the delay follows Time.timeScale.
			yield return new UnityEngine.WaitForSeconds(seconds);
			action.Invoke();
		}
	}
}

// Stands in for the Unity engine: behaviours and their coroutines, run one step a frame by the host.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component
	{
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;
		internal bool startedThisFrame = true;
	}

	public class MonoBehaviour : Component
	{
		private List<Coroutine> running = new List<Coroutine> ();

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine ();
			coroutine.routine = routine;
			if (Advance (coroutine)) {
				running.Add (coroutine);
			}
			return coroutine;
		}

		public void StopCoroutine (Coroutine coroutine)
		{
			running.Remove (coroutine);
		}

		// The host's side: resumes each running coroutine once a frame, after Update; one started
		// in this frame waits for the next.
		public void ResumeCoroutines ()
		{
			foreach (Coroutine coroutine in running.ToArray ()) {
				if (!running.Contains (coroutine)) {
					continue;
				}
				if (coroutine.startedThisFrame) {
					coroutine.startedThisFrame = false;
					continue;
				}
				coroutine.wait -= Time.deltaTime;
				if (coroutine.wait > 0) {
					continue;
				}
				if (!Advance (coroutine)) {
					running.Remove (coroutine);
				}
			}
		}

		private static bool Advance (Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext ()) {
				return false;
			}
			WaitForSeconds waitForSeconds = coroutine.routine.Current as WaitForSeconds;
			coroutine.wait = waitForSeconds == null ? 0 : waitForSeconds.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		// Set by the host before each frame.
		public static float deltaTime;
	}
}

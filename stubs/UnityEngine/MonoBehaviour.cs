// Stand-in for the Unity 4 engine (UnityEngine): MonoBehaviour with Invoke timers and coroutines
// (StartCoroutine by IEnumerator or by name, StopCoroutine by name), Coroutine and WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartRoutineByName(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartRoutineByName(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }
	}

	// What StartCoroutine returns; yielding it waits until that coroutine ends.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string byName;
		internal bool done;
		internal int waitFrame;
		internal object wait;
		internal float until;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

// Stand-in for Unity's MonoBehaviour: coroutines (by reference or by name), Invoke and print.
// Host runs them on the frame loop.
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartRoutine(this, routine, null);
		}

		/// <summary>
		/// Only a method with no parameters is found, whereas Unity can also start a one-parameter
		/// method by name through StartCoroutine(string, object), which this stub lacks.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		/// <summary>Stops only the coroutines started by that name, as Unity does.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.routines.Where(r => r.owner == this && r.methodName == methodName)) {
				c.done = true;
			}
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke { owner = this, methodName = methodName, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i => i.owner == this);
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>Waits on scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingOn;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool atEndOfFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}
}

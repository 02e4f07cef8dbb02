using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace u
{
	/// <summary>
	/// The object Coroutiner runs its routines on: started routines run at once, queued ones one
	/// after another.
	/// </summary>
	public class CoroutinerInstance : MonoBehaviour
	{
		private readonly Queue<IEnumerator> queue = new Queue<IEnumerator>();

		private bool runningQueue;

		public Coroutine StartRoutine(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void QueueRoutine(IEnumerator routine)
		{
			queue.Enqueue(routine);
			if (!runningQueue)
			{
				StartCoroutine(RunQueue());
			}
		}

		private IEnumerator RunQueue()
		{
			runningQueue = true;
			while (queue.Count > 0)
			{
				yield return StartCoroutine(queue.Dequeue());
			}
			runningQueue = false;
		}
	}
}

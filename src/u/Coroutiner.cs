/*
 * Runs coroutines on one hidden host object that is created on the first start call and kept
 * across scene loads. Both start methods share that lazy setup and pass the routine to the host
 * component, as the queue methods do. Shutdown and DestroyHost destroy the host and clear its
 * reference so the next start builds a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace u
{
	public class Coroutiner
	{
		private static CoroutinerInstance _co;
	    
		private static GameObject __go = null;

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            if(__go==null)
            {
                __go = new GameObject("Coroutiner");
                GameObject root = GameObject.Find("MonoSingletonRoot");
                // Parenting is optional: when no object has that name, the host stays at the scene
                // root.
                if(root!=null) {__go.transform.parent = root.transform;}

                MonoBehaviour.DontDestroyOnLoad(__go);
                _co = __go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }

            return _co.StartRoutine(routine);
        }

		public static Coroutine StartManagedCoroutine(IEnumerator routine)
		{
			if(__go==null)
			{
				__go = new GameObject("Coroutiner");
				GameObject root = GameObject.Find("MonoSingletonRoot");
				if(root!=null) {__go.transform.parent = root.transform;}

				MonoBehaviour.DontDestroyOnLoad(__go);
				_co = __go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
			}

			return _co.StartRoutine(routine);
		}

		/// <summary>
		/// A start call must come first, because _co is used here without checking that the host
		/// exists.
		/// </summary>
		public static void QueueCoroutine(IEnumerator routine)
		{
			_co.QueueRoutine(routine);
		}
		
		public static void EnqueueCoroutine(IEnumerator routine)
		{
			_co.QueueRoutine(routine);
		}
		
		public static void Shutdown()
		{
			if(__go != null)
			{
                MonoBehaviour.Destroy(__go);
				__go = null;
			}
		}

		public static void DestroyHost()
		{
			if(__go != null)
			{
                MonoBehaviour.Destroy(__go);
				__go = null;
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace u
{
	public class Coroutiner
	{
		private static CoroutinerInstance _co;
	    
		private static GameObject __go = null;

        public static Coroutine StartCoroutine(IEnumerator ieo)
        {
            // The host is created lazily on the first start call, and only when __go is null, so
            // after Shutdown the next start call builds a fresh host.
            if(__go==null)
            {
                __go = new GameObject("Coroutiner");
                GameObject root = GameObject.Find("MonoSingletonRoot");
                if(root!=null) {__go.transform.parent = root.transform;}

                // DontDestroyOnLoad keeps the host and its running routines alive across scene
                // loads.
                MonoBehaviour.DontDestroyOnLoad(__go);
                _co = __go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }

            return _co.StartRoutine(ieo);
        }

		public static Coroutine StartManagedCoroutine(IEnumerator a)
		{
			if(__go==null)
			{
				__go = new GameObject("Coroutiner");
				GameObject root = GameObject.Find("MonoSingletonRoot");
				if(root!=null) {__go.transform.parent = root.transform;}

				MonoBehaviour.DontDestroyOnLoad(__go);
				_co = __go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
			}

			return _co.StartRoutine(a);
		}

		public static void QueueCoroutine(IEnumerator iep)
		{
			// The host must already exist, because _co is only set by a start call.
			_co.QueueRoutine(iep);
		}
		
		public static void EnqueueCoroutine(IEnumerator a)
		{
			_co.QueueRoutine(a);
		}
		
		public static void Shutdown()
		{
			if(__go != null)
			{
                MonoBehaviour.Destroy(__go);
				// Clearing __go lets the next start call recreate the host.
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

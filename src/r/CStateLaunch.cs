/*
 * A launch state that, on entry, passes the name CStateLogo to iw.ym; yc and odi unload every
 * asset bundle, then unused Unity resources.
 */
using UnityEngine;

namespace r
{
	public class CStateLaunch : iv
	{
		public const string rp = "CStateLaunch";

		public CStateLaunch()
		{
		}

		public void odg()
		{
		}

		public void xy()
		{
		}

		public void odf()
		{
		}

		public void ya()
		{
		}

		public void xz()
		{
		}

		public void ye()
		{
		}

		public void odj()
		{
		}

		public void yd()
		{
		}

		public void odh()
		{
			iw.ym("CStateLogo", false);
		}

		public void ode()
		{
		}

		public void odk()
		{
		}

		public void odi()
		{
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}

		public void OnStateEnter()
		{
			iw.ym("CStateLogo", false);
		}

		public void yc()
		{
			// Bundles go first so assets they loaded are unreferenced when UnloadUnusedAssets
			// runs.
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}
	}
}

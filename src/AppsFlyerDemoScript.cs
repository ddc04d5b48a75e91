/*
 * Sets up the PSDK manager on start and, only if setup returns true, reports a sample purchase
 * through its AppsFlyer service.
 */
#region Using Directives

using UnityEngine;
using TabTale.Plugins.PSDK;

#endregion

public class AppsFlyerDemoScript : MonoBehaviour
{
	#region Methods

	// Use this for initialization
	void Start () 
	{
		if (PsdkSingleton<PSDKMgr>.Instance.Setup(null, null))
		{
			IPsdkAppsFlyer appsFlyerController = PsdkSingleton<PSDKMgr>.Instance.GetAppsFlyerService();
			appsFlyerController.ReportPurchase("555", "USD");
		}
	}

	#endregion
}

/*
 * Listens to both ActivateSpider events while enabled, and unsubscribes on disable so an inactive
 * object never responds.
 */
using UnityEngine;

public class SpiderCostume : ItemListener
{
	void OnEnable ()
	{
		DropPesonResiver.ActivateSpider += On_Activate;
		TapablePers.ActivateSpider += On_Activate;
	}

	void OnDisable()
	{
		DropPesonResiver.ActivateSpider -= On_Activate;
		TapablePers.ActivateSpider -= On_Activate;
	}
}

/*
 * While enabled, routes both Hulk-mask activation events to On_Activate, and unsubscribes when
 * disabled.
 */
using UnityEngine;

public class HulkMask : ItemListener
{
	private void OnEnable()
	{
		DropPesonResiver.ActivateHulkMask += On_Activate;
		TapablePers.ActivateHulkMask += On_Activate;
	}

	private void OnDisable()
	{
		DropPesonResiver.ActivateHulkMask -= On_Activate;
		TapablePers.ActivateHulkMask -= On_Activate;
	}
}

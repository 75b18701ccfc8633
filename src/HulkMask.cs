using UnityEngine;

/// <summary>
/// Subscribes On_Activate only while enabled, so disabled masks ignore activation events.
/// </summary>
public class HulkMask : ItemListener
{
	private void OnEnable()
	{
		DropPesonResiver.ActivateHulkMask += new DropPesonResiver.Callback(this.On_Activate);
		TapablePers.ActivateHulkMask += new TapablePers.Callback(this.On_Activate);
	}

	private void OnDisable()
	{
		DropPesonResiver.ActivateHulkMask -= new DropPesonResiver.Callback(this.On_Activate);
		TapablePers.ActivateHulkMask -= new TapablePers.Callback(this.On_Activate);
	}
}

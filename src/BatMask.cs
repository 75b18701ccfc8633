/// <summary>
/// Subscribes On_Activate to the ActivateBatMask events of DropPesonResiver and TapablePers while
/// enabled, and unsubscribes both when disabled.
/// </summary>
public class BatMask : ItemListener
{
	private void OnEnable()
	{
		DropPesonResiver.ActivateBatMask += On_Activate;
		TapablePers.ActivateBatMask += On_Activate;
	}

	private void OnDisable()
	{
		DropPesonResiver.ActivateBatMask -= On_Activate;
		TapablePers.ActivateBatMask -= On_Activate;
	}
}

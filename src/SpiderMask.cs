using UnityEngine;

public class SpiderMask : ItemListener
{
	void OnEnable ()
	{
		DropPesonResiver.ActivateSpiderMask += On_Activate;
		TapablePers.ActivateSpiderMask += On_Activate;
	}

	void OnDisable()
	{
		DropPesonResiver.ActivateSpiderMask -= On_Activate;
		TapablePers.ActivateSpiderMask -= On_Activate;
	}
}

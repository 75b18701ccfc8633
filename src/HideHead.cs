/*
 * Hides this sprite when DropPesonResiver or TapablePers raises HideHead, but only while the
 * component is enabled.
 */
using UnityEngine;

public class HideHead : HideItem {

	void OnEnable () {

        DropPesonResiver.HideHead += On_Deactivate;
				TapablePers.HideHead += On_Deactivate;
		
	}
    void OnDisable()
    {

        DropPesonResiver.HideHead -= On_Deactivate;
        TapablePers.HideHead -= On_Deactivate;
    }
}

/*
 * Hides this sprite when DropPesonResiver or TapablePers raises HideBody, but only while the
 * component is enabled.
 */
using UnityEngine;

public class HideBody : HideItem
{

    void OnEnable()
    {

        DropPesonResiver.HideBody += On_Deactivate;
		TapablePers.HideBody += On_Deactivate;
	}
    void OnDisable()
    {

        DropPesonResiver.HideBody -= On_Deactivate;
			TapablePers.HideBody -= On_Deactivate;
	}
}

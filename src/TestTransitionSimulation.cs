/*
 * Runs SceneLoader.SimulateTransition on button click and logs when the callback it passes is
 * invoked.
 */
using UnityEngine;
using OBTAVEL;

public class TestTransitionSimulation : ButtonClickHandler {

    protected override void OnButtonClick()
    {
        SceneLoader.SimulateTransition(() =>
        {
            Debug.Log("Simulating transition: on screen obscured invoke");
        }, true, -1f);
    }
}

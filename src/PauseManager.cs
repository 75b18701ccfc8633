/*
 * Flips the game between paused and running each time PauseSlider raises PauseButtonPressed, but
 * only while this component is enabled. The time scale and the audio controller are updated to
 * match.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{

    public static PauseManager Instance;

    bool isGamePaused = false;
    bool isPauseInProgress = false;

    protected virtual void OnEnable()
    {
        PauseSlider.PauseButtonPressed += Pause;
    }

    protected virtual void OnDisable()
    {
        PauseSlider.PauseButtonPressed -= Pause;
    }

    public bool IsPauseOn()
    {
        return isGamePaused;
    }

    public void Pause()
    {
        isGamePaused = !isGamePaused;
        // Resuming always restores a scale of 1, not whatever value was in use before the pause.
        Time.timeScale = isGamePaused ? 0 : 1;

        OBTAVEL.Audio.AudioControllerBase.Pause(isGamePaused);
    }
}

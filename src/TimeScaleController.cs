/*
 * Sets Unity's global Time.timeScale to 0.3 for slow motion or back to 1.
 */
using UnityEngine;

public class TimeScaleController : MonoBehaviour
{
    public void SlowMotion()
    {
        Time.timeScale = 0.3f;
    }

    public void Normal()
    {
        Time.timeScale = 1;
    }
}

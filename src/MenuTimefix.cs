/*
 * Restores normal game speed by setting Time.timeScale back to 1.
 */
using UnityEngine;

public class MenuTimeFix : MonoBehaviour
{
	public void FixTime()
    {
        Time.timeScale = 1;
    }
}

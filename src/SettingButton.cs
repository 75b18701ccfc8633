/*
 * Each call flips one flag and shows or hides the fade and the panel together.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour
{	
	public GameObject Fade;
	public GameObject Panel;
	private bool onScreen;

	public void ShowSettings ()
	{
		onScreen = !onScreen;
		Fade.SetActive (onScreen);
		Panel.SetActive (onScreen);
	}
}

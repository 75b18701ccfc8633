using UnityEngine;

public class StartVideoDataZZL : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Clears ADData.isGameBackMap each time an object with this script starts.
        ADData.isGameBackMap = false;
    }
}

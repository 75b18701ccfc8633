/*
 * Deactivates its GameObject on HideWeb, which webMoved calls on its parent.
 */
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

public class Web : MonoBehaviour {

    void Start () {
        
    }

    void Update () {

    }

    public void HideWeb()
    {
        gameObject.SetActive(false);
    }
}

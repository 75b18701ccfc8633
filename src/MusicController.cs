/*
 * On start, plays the "Tiser melody" clip in the music stream group.
 */
using OBTAVEL.Audio;
using OBTAVEL;
using UnityEngine;

public class MusicController : MonoBehaviour {
   
	void Awake () {
		
	}

    // Use this for initialization
    void Start () {

        AudioControllerBase.Play("Tiser melody").SetGroup(StreamGroup.MUSIC).Start();
    }
}

/*
 * Plays this object's audio source each time the object is enabled.
 */
using UnityEngine;

public class WinSound : MonoBehaviour {

	void OnEnable () {
		audio.Play();
	}
	
}

/*
 * The tutorial panel: OK hides it and starts the intro camera and countdown.
 */
using UnityEngine;

public class TeachPanel : MonoBehaviour {

	void OnOK(){
		gameObject.SetActive(false);
		RaceUIManager.self.StartRun();
	}
	
}

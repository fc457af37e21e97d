/*
 * The exit confirmation panel: cancel hides it, and exit quits the application.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour {

	void OnCancel(){
		gameObject.SetActive(false);
	}
	
	void OnExit(){
		Application.Quit();
	}
	
}

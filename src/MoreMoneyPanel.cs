/*
 * Shows the not-enough-coins dialog for three seconds, or until it is closed.
 */
using UnityEngine;
using System.Collections;

public class MoreMoneyPanel : MonoBehaviour {

	static public MoreMoneyPanel self;
	public GameObject dialog;
	
	void Awake(){
		self=this;
		
	}
	
	public void ShowDialog(){
		// Started by its name so that OnClose can stop it with the same name.
		StartCoroutine("ExecuteShowDialog");
	}
	
	IEnumerator ExecuteShowDialog(){
		dialog.SetActive(true);
		yield return new WaitForSeconds(3);
		dialog.SetActive(false);
	}
	
	void OnClose(){
		StopCoroutine("ExecuteShowDialog");
		dialog.SetActive(false);
	}
	
}

/*
 * Plays three camera clips in a chain, "Camera 3" then "Camera 2" then "Camera 1", and sets the
 * game running once the last handler stops the animation.
 */
using UnityEngine;

public class Camera3 : MonoBehaviour {

	/// <summary>
	/// Set in Awake so RaceUIManager.StartRun can start the chain.
	/// </summary>
	static public Camera3 self;
	
	void Awake(){
		self=this;
	}

	void Camera3Over(){
		animation.Play("Camera 2");
	}

	void Camera2Over(){
		animation.Play("Camera 1");
	}

	void Camera1Over(){
		animation.Stop();
		MotorbikeSimu.self.m_GameState=GameState.running;
	}
	
	public void StartAnimation(){
		animation.Play("Camera 3");
	}
	
}

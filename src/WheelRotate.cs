/*
 * Spins this object about its local x axis at m_Speed degrees per second, keeping the running
 * angle in its own field.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {

	public float m_Speed=10f;
	
	Vector3 localEuler;
	
	void Start () {
		// Starts from the current pose; for example, speed 10 at 60 fps adds about 0.17 degrees
		// per frame.
		localEuler=transform.localEulerAngles;
	}
	
	void Update () {
		localEuler.x+=m_Speed*Time.deltaTime;
		transform.localEulerAngles=localEuler;
	}
}

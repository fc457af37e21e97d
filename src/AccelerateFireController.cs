/*
 * Shows this object's renderer only while the bike simulation reports that it is accelerating,
 * checked again every frame.
 */
using UnityEngine;

public class AccelerateFireController : MonoBehaviour {

	void Update () {
		renderer.enabled=MotorbikeSimu.self.m_IsAccelerate;
	}
}

/*
 * Stores the rotation of self at start, then sets other every frame to that rotation composed with
 * this object's current rotation.
 */
using UnityEngine;

public class QuaternionTest : MonoBehaviour {

	public Transform other;
	public Transform self;
	public Quaternion rot;
	
	void Start () {
		rot=self.rotation;
		other.rotation=rot;
		
	}
	
	void Update () {
		// Quaternion products apply right to left, so this object's rotation is applied first and
		// the stored one after it.
		other.rotation=rot*(transform.rotation);
	}
	
}

/*
 * Each time this camera is enabled, it plays a clip picked at random from animationNames, starting
 * from its beginning.
 */
using UnityEngine;

public class RaceEndCamera : MonoBehaviour {
	public string[] animationNames={"RaceEndWander"};

	void OnEnable () {
		PlayAnimation();
	}
	
	void PlayAnimation(){
		animation.Stop();
		// The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can be
		// picked.
		string animationName=animationNames[Random.Range(0,animationNames.Length)];
		// Rewinds the clip so a replay starts from the beginning.
		animation[animationName].time=0;
		animation.Play(animationName);
	}
	
}

/*
 * Shows the saved records each time the panel opens: best score, best distance, total distance and
 * destroyed-car count.
 */
using UnityEngine;

public class StatPanel : MonoBehaviour {
	
	public UILabel maxScoreLabel;
	public UILabel maxDistanceLabel;
	public UILabel totalDistanceLabel;
	public UILabel destroyCarLabel;
	
	void OnEnable () {
		maxScoreLabel.text=""+Data.self.MaxScore;
		maxDistanceLabel.text=""+Data.self.MaxDistance;
		totalDistanceLabel.text=""+Data.self.TotalDistance;
		destroyCarLabel.text=""+Data.self.DestroyCar;
		
	}
	
}

/*
 * The volume option: the slider shows and edits the saved volume and applies it to the global
 * audio listener at once.
 */
using UnityEngine;

public class OptionPanel : MonoBehaviour {

	public UISlider slider;

	void OnEnable () {
		slider.sliderValue=Data.self.Volumn;
		AudioListener.volume=Data.self.Volumn;
	}
	
	void OnSliderChange(float val){
		Data.self.Volumn=val;
		AudioListener.volume=val;
	}
	
}

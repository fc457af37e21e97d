/*
 * A button for a locked rider: a click records the button as the current unlock and opens the
 * character panel's unlock dialog with its price.
 */
using UnityEngine;

public class CharacterUnlock : MonoBehaviour {

	/// <summary>
	/// Shared by all instances and holds only the button clicked last, so the rider and price in
	/// the dialog come from that click.
	/// </summary>
	public static CharacterUnlock self;
	public int index;
	public int price;
	
	void OnEnable(){
		// An unlocked rider's button stays hidden.
		gameObject.SetActive(!Data.self.GetCharacterUnlocked(index));
	}
	
	void OnClick(){
		self=this;
		CharacterPanel.self.unlockPanel.SetActive(true);
		CharacterPanel.self.priceLabel.text=""+price;
	}
	
}

/*
 * Resume button that returns to the play screen; grayed is the inverse of the child UIButton's
 * isEnabled.
 */
using UnityEngine;

public class BtnResume : MonoBehaviour {
	
	public bool grayed {
		get {
			return !GetComponentInChildren<UIButton> ().isEnabled;
		}
		
		set {
			GetComponentInChildren<UIButton> ().isEnabled = !value;
		}
	}
	
	void OnClick() {
		GameController.inst.ShowPlayScreen();
	}
}

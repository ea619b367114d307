using UnityEngine;

public class BtnPlay : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		// Opens the mode widget, where a game level is chosen.
		GameController.inst.ShowModeWidget();	
	}
}

using UnityEngine;

public class BtnOptions : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		// Top-bar button that opens the options screen on click.
		GameController.inst.ShowOptionScreen();
	}
}

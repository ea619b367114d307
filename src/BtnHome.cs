using UnityEngine;

public class BtnHome : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		// Top-bar button that opens the home screen on click.
		GameController.inst.ShowHomeScreen();
	}
}

using UnityEngine;

public class HomeWidget : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clicking this widget closes the mode widget.
	/// </summary>
	void OnClick() {
		GameController.inst.HideModeWidget();
	}
}

using UnityEngine;

/// <summary>
/// This class handles resolution differences:
/// 	- it matches the canvas size to the normal resolution.
/// </summary>
public class SizeControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Canvas height is widened only on screens narrower than the reference ratio; wider ones
		// keep the reference height.
		float normalAspectRatio = (float) GameData.normalWidth / GameData.normalHeight;
		float currentAspectRatio = (float) Screen.width / Screen.height;
		
		float manualHeight = GameData.normalHeight;

		// Scale canvas
		if (currentAspectRatio < normalAspectRatio)
			manualHeight *= normalAspectRatio / currentAspectRatio;
		
		// Example: reference 640x960 (0.667) on a 0.5 screen gives 960 * 1.333 = 1280.
		GetComponent<UIRoot> ().manualHeight = (int) manualHeight;
	}
	
	// Update is called once per frame
	void Update () {
		// Repeats the Start computation every frame so rotation or resizing is picked up.
		float targetRatio = (float) GameData.normalWidth / GameData.normalHeight;
		float screenRatio = (float) Screen.width / Screen.height;
		
		float height = GameData.normalHeight;
		
		// Scale canvas
		if (screenRatio < targetRatio)
			height *= targetRatio / screenRatio;
		
		GetComponent<UIRoot> ().manualHeight = (int) height;
	}
}

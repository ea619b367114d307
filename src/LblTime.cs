using UnityEngine;

public class LblTime : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		int timeSec = (int)GameData.inst.timeSec;
		// Example: 125.7 seconds truncates to 125 and shows "02:05"; minutes keep growing past 99.
		GetComponentInChildren<UILabel> ().text = string.Format ("{0:00}:{1:00}", timeSec / 60, timeSec % 60);
	}
}

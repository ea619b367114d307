using UnityEngine;


public class LblMultiply : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame from GameData, e.g. a multiplier of 3 shows "x3".
		GetComponentInChildren<UILabel>().text = "x" + GameData.inst.multiply.ToString();
	}
}

using UnityEngine;

public class LblMistake : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int mistake {
		get {
			// Mistake count is kept only as label text and parsed back on read.
			return int.Parse(GetComponentInChildren<UILabel>().text);
		}
		
		set {
			GetComponentInChildren<UILabel>().text = value.ToString();
		}
	}
}

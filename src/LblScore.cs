using UnityEngine;

public class LblScore : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int score {
		get {
			// Score is stored only in the label text; reading parses it.
			return int.Parse(GetComponentInChildren<UILabel>().text);
		}
		
		set {
			GetComponentInChildren<UILabel>().text = value.ToString();
		}
	}
}

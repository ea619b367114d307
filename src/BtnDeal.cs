using UnityEngine;

/// <summary>
/// Click does nothing yet; level is only a stored setting.
/// </summary>
public class BtnDeal : MonoBehaviour {
	public Dealer.Level level;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		
	}
}

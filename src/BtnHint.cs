using UnityEngine;

public class BtnHint : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int hintCount {
		get {
			// Count is read back from the label text, so the label must always hold an integer.
			return int.Parse(GetComponentInChildren<UILabel>().text);
		}
		
		set {
			GetComponentInChildren<UILabel>().text = value.ToString();
		}
	}
	
	void OnClick() {
		// No null check here, so a cell must be selected before the hint button can be pressed.
		if(Board.inst.curCell.locked) {
			return;
		}

		GameController.inst.Hint();
	}
}

/*
 * Toggle button for one pencil-mark digit on the selected cell. Init syncs its on state from that
 * cell's notes, and a click adds or removes the digit unless no cell is selected or the cell is
 * locked.
 */
using UnityEngine;

public class NoteButton : MonoBehaviour {
	public Color offColor;
	public Color onColor = Color.white;
	public int digit;
	bool _isOn;
	
	public bool isOn {
		get { 
			return _isOn;
		}
		
		set {
			_isOn = value;
			UIButton btn = GetComponent<UIButton>();
			if(_isOn) {
				TweenColor.Begin(btn.tweenTarget, 0.2f, onColor);
				// defaultColor is set too, so the button keeps the new color after its own hover
				// or press tweens.
				btn.defaultColor = onColor;
			} else {
				TweenColor.Begin(btn.tweenTarget, 0.2f, offColor);
				btn.defaultColor = offColor;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// The digit comes from the first child label, inactive ones included, so that label must
		// hold a plain integer.
		digit = int.Parse (GetComponentsInChildren<UILabel> (true)[0].text);
	}
	
	public void Init() {
		Cell cell = Board.inst.curCell;
		if(!cell) {
			isOn = false;
			return;
		}
		isOn = cell.notes.IndexOf(digit) >= 0;
	}
	
	void OnClick() {
		Cell cell = Board.inst.curCell;
		
		if(!cell) {
			return;
		}
		
		if(cell.locked) {
			return;
		}
		
		isOn = !isOn;
			
		System.Collections.Generic.List<int> notes = cell.notes;
		if(isOn) {
			notes.Add (digit);
		}
		else {
			notes.Remove (digit);
		}
		// Assigned back after the in-place edit, so the notes setter runs, as LoadSettings also
		// does.
		cell.notes = notes;
	}
}

/*
 * Loads and saves the game in PlayerPrefs. The "Level" key decides whether a board is stored: when
 * it is not None, each of the 81 cells sits under its own key, along with the selected cell,
 * score, time, multiplier and hints. Statistics are read and written in every case. SaveSettings
 * writes exactly the cell format that LoadSettings parses. Both methods always return true.
 */
using UnityEngine;

public class PrefSerializer : MonoBehaviour {
	
	public static bool LoadSettings() {
		// With no "Level" key the state is None and no cell keys are read.
		Board.inst.boardState = PlayerPrefs.HasKey ("Level") ? (Dealer.Level)PlayerPrefs.GetInt ("Level") : Dealer.Level.None;
		if(Board.inst.boardState != Dealer.Level.None) {
			for(int r = 0; r < 9; r++) {
				for(int c = 0; c < 9; c++) {
					// For row 3, column 7 the key is "c37".
					string key = "c" + r.ToString () + c.ToString ();
					string val = PlayerPrefs.GetString (key);
					Cell cell = Board.inst.cells[r, c];
					// For a stored "07 2 5", char 0 is '0' so the cell is locked, char 1 gives
					// digit 7, and the remaining chars give notes 2 and 5 with spaces skipped;
					// each note and the digit must be a single character.
					cell.digit = val[1] - '0';
					cell.locked = val[0] == '0';
					// Cleared first so notes already in the cell are not kept alongside the
					// restored ones.
					cell.notes.Clear ();
					for(int i = 2; i < val.Length; i++) {
						if(val[i] != ' ')
							cell.notes.Add (val[i] - '0');
					}
					// Reassigned so the notes setter writes the restored notes to the label.
					cell.notes = cell.notes;
				}
			}
			
			int selRow = PlayerPrefs.GetInt ("SelectedRow");
			int selCol = PlayerPrefs.GetInt ("SelectedCol");
			// SaveSettings writes 9 when nothing is selected, so the range check leaves curCell as
			// it is.
			if(selRow >= 0 && selRow < 9 && selCol >= 0 && selCol < 9) {
				Board.inst.curCell = Board.inst.cells[selRow, selCol];
						}
			
			GameData.inst.score = PlayerPrefs.GetInt ("Score");
			GameData.inst.timeSec = PlayerPrefs.GetFloat ("Time");
			GameData.inst.multiply = PlayerPrefs.GetInt ("Multiply");
			GameData.inst.hintCount = PlayerPrefs.GetInt ("Hint");
		}
		else {
			Board.inst.boardState = Dealer.Level.None;
		}
		
		// 게임 통계
		GameData.inst.totalTimeSec = PlayerPrefs.GetInt ("TotalTime", 0);
		GameData.inst.totalRuns = PlayerPrefs.GetInt ("TotalRuns", 0);
		GameData.inst.bestScore = PlayerPrefs.GetInt ("BestScore", 0);
		GameData.inst.bestRun = PlayerPrefs.GetInt ("BestRun", 0);
		GameData.inst.pefectPlays = PlayerPrefs.GetInt ("PerfectPlays", 0);
		// When the key is missing, MaxLevel falls back to Expert.
		GameData.inst.maxLevel = (Dealer.Level)PlayerPrefs.GetInt ("MaxLevel", (int)Dealer.Level.Expert);
		GameData.inst.easyBestRun = PlayerPrefs.GetInt ("EasyBestRun", 0);
		GameData.inst.easyBestScore = PlayerPrefs.GetInt ("EasyBestScore", 0);
		GameData.inst.easyTimeSec = PlayerPrefs.GetInt ("EasyTimeSec", 0);
		GameData.inst.mediumBestRun = PlayerPrefs.GetInt ("MediumBestRun", 0);
		GameData.inst.mediumBestScore = PlayerPrefs.GetInt ("MediumBestScore", 0);
		GameData.inst.mediumTimeSec = PlayerPrefs.GetInt ("MediumTimeSec", 0);
		GameData.inst.hardBestRun = PlayerPrefs.GetInt ("HardBestRun", 0);
		GameData.inst.hardBestScore = PlayerPrefs.GetInt ("HardBestScore", 0);
		GameData.inst.hardTimeSec = PlayerPrefs.GetInt ("HardTimeSec", 0);
		GameData.inst.expertBestRun = PlayerPrefs.GetInt ("ExpertBestRun", 0);
		GameData.inst.expertBestScore = PlayerPrefs.GetInt ("ExpertBestScore", 0);
		GameData.inst.expertTimeSec = PlayerPrefs.GetInt ("ExpertTimeSec", 0);
		
		return true;
	}
	
	public static bool SaveSettings() {
		// A completed game is stored as None, so the next load skips the board.
		PlayerPrefs.SetInt ("Level", GameController.inst.completed ? (int)Dealer.Level.None : (int)Board.inst.boardState);
		
		if(!GameController.inst.completed && Board.inst.boardState != Dealer.Level.None){
			for(int r = 0; r < 9; r++) {
				for(int c = 0; c < 9; c++) {
					Cell cell = Board.inst.cells[r,c];
					// Locked cells are written as "0" and unlocked ones as "1", followed by the
					// digit and then a space before each note.
					string val = (cell.locked ? "0" : "1") + cell.digit.ToString();
					for(int i = 0; i < cell.notes.Count; i++) {
						val += " " + cell.notes[i].ToString();
					}
					string key = "c" + r.ToString () + c.ToString();
					PlayerPrefs.SetString(key, val);
				}
			}
			
			// 9 lies outside 0–8 and marks "no selected cell" for the loader.
			PlayerPrefs.SetInt ("SelectedRow", Board.inst.curCell ? Board.inst.curCell.row : 9);
			PlayerPrefs.SetInt ("SelectedCol", Board.inst.curCell ? Board.inst.curCell.col : 9);
			PlayerPrefs.SetInt ("Score", GameData.inst.score);
			// Time is kept as a float, unlike the integer totals below.
			PlayerPrefs.SetFloat ("Time", GameData.inst.timeSec);
			PlayerPrefs.SetInt ("Multiply", GameData.inst.multiply);
			PlayerPrefs.SetInt ("Hint", GameData.inst.hintCount);
		}
		
		// 게임 통계
		PlayerPrefs.SetInt ("TotalTime", GameData.inst.totalTimeSec);
		PlayerPrefs.SetInt ("TotalRuns", GameData.inst.totalRuns);
		PlayerPrefs.SetInt ("BestScore", GameData.inst.bestScore);
		PlayerPrefs.SetInt ("BestRun", GameData.inst.bestRun);
		PlayerPrefs.SetInt ("PerfectPlays", GameData.inst.pefectPlays);
		PlayerPrefs.SetInt ("MaxLevel", (int)Dealer.Level.Expert);
		PlayerPrefs.SetInt ("EasyBestRun", GameData.inst.easyBestRun);
		PlayerPrefs.SetInt ("EasyBestScore", GameData.inst.easyBestScore);
		PlayerPrefs.SetInt ("EasyTimeSec", GameData.inst.easyTimeSec);
		PlayerPrefs.SetInt ("MediumBestRun", GameData.inst.mediumBestRun);
		PlayerPrefs.SetInt ("MediumBestScore", GameData.inst.mediumBestScore);
		PlayerPrefs.SetInt ("MediumTimeSec", GameData.inst.mediumTimeSec);
		PlayerPrefs.SetInt ("HardBestRun", GameData.inst.hardBestRun);
		PlayerPrefs.SetInt ("HardBestScore", GameData.inst.hardBestScore);
		PlayerPrefs.SetInt ("HardTimeSec", GameData.inst.hardTimeSec);
		PlayerPrefs.SetInt ("ExpertBestRun", GameData.inst.expertBestRun);
		PlayerPrefs.SetInt ("ExpertBestScore", GameData.inst.expertBestScore);
		PlayerPrefs.SetInt ("ExpertTimeSec", GameData.inst.expertTimeSec);
		// Writes the changed preferences to disk.
		PlayerPrefs.Save ();
		
		return true;
	}
}

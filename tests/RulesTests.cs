/*
 * Checks the board, cell, dealer, score, stats, save and key rules directly on the game's objects
 * after a start. Tests set fields by hand to reach edges that play seldom reaches. One test
 * rewrites the shipped Easy.bytes and restores it in a finally block. Another reads all four level
 * files to check the puzzles themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, with their branches and edges.
public class RulesTests
{
    [Fact]
    public void CanPutDigitChecksRowColumnAndBoxIncludingTheCellItself()
    {
        Game.Start();
        Board board = Board.inst;
        // Every digit is cleared first, so only the 5 at (0,0) can conflict.
        foreach (Cell cell in board.cells) cell.digit = 0;
        board.cells[0, 0].digit = 5;
        // Row 0, column 0 and the box at (2,2) all refuse 5. So does (0,0) itself, so the cell's
        // own digit counts. Another box accepts 5, and another digit is accepted beside it.
        Assert.False(board.CanPutDigit(5, 0, 8));
        Assert.False(board.CanPutDigit(5, 8, 0));
        Assert.False(board.CanPutDigit(5, 2, 2));
        Assert.False(board.CanPutDigit(5, 0, 0));
        Assert.True(board.CanPutDigit(5, 3, 3));
        Assert.True(board.CanPutDigit(4, 0, 1));
    }

    [Fact]
    public void RegionCellsAreTheBoxOfTheCell()
    {
        Game.Start();
        // Cell (7,4) lies in the box of rows 6 to 8 and columns 3 to 5. Its nine cells come row by
        // row, from (6,3) to (8,5).
        Cell[] region = Board.inst.GetRegionCells(7, 4);
        Assert.Equal(9, region.Length);
        Assert.All(region, c => Assert.True(c.row >= 6 && c.col >= 3 && c.col <= 5));
        Assert.Same(Board.inst.cells[6, 3], region[0]);
        Assert.Same(Board.inst.cells[8, 5], region[8]);
    }

    [Fact]
    public void SameDigitLightingFollowsAutoSelectAndCountsOnlyLockedCells()
    {
        Game.NewGame();
        Cell open = Game.FirstOpen();
        // The count leaves out the open cell because it holds its digit unplaced. A right entry
        // raises the count by one.
        int placed = Board.inst.GetAllDigitCells(open.digit).Count;
        Assert.DoesNotContain(open, Board.inst.GetAllDigitCells(open.digit));
        GameController.inst.focusSame = false;
        Game.Enter(open, open.digit);
        Assert.Equal(placed + 1, Board.inst.GetAllDigitCells(open.digit).Count);
        Assert.False(Board.inst.autoSelectSame);
        // With focusSame off, auto select stays off and only one cell is lit.
        Assert.Equal(1, Board.inst.cells.Cast<Cell>().Count(c => c.hilight.enabled));
    }

    [Fact]
    public void NotesGoTwoALineUpToFourThenThreeAndALockedCellTakesNone()
    {
        Game.Start();
        Cell cell = Game.Cell(0, 0);
        cell.notes = new List<int> { 1, 2, 3 };
        // Notes run two to a line up to four notes and three to a line above that: three notes
        // read 12 over 3, and five read 123 over 45.
        Assert.Equal("12\n3", cell.labelNotes.text);
        cell.notes = new List<int> { 1, 2, 3, 4, 5 };
        Assert.Equal("123\n45", cell.labelNotes.text);
        cell.digit = 4;
        cell.locked = true;
        // A locked cell keeps its five notes, ignores the new list and hides its notes label.
        cell.notes = new List<int> { 6 };
        Assert.Equal(5, cell.notes.Count);
        Assert.False(cell.labelNotes.enabled);
    }

    [Fact]
    public void DealerReadsWholePuzzlesOnlyAndHidesValuesAboveNine()
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Easy.bytes");
        byte[] shipped = File.ReadAllBytes(file);
        try
        {
            // The data is the first 81 shipped bytes plus three more. Those three are too few for
            // a second puzzle, so the dealer must take the first one.
            byte[] data = shipped.Take(81).Concat(new byte[] { 1, 2, 3 }).ToArray();
            File.WriteAllBytes(file, data);
            Game.NewGame();
            for (int i = 0; i < 81; i++)
            {
                Cell cell = Game.Cell(i / 9, i % 9);
                // A cell's digit is its byte modulo 10, and only a byte above 9 leaves the cell
                // open: 17 would be an open cell holding 7.
                Assert.Equal(data[i] > 9, !cell.locked);
                Assert.Equal(data[i] % 10, cell.digit);
            }
        }
        finally
        {
            File.WriteAllBytes(file, shipped);
        }
    }

    [Fact]
    public void EveryShippedPuzzleIsASolvedGridWithMoreHiddenCellsEachLevel()
    {
        int lastHidden = 0;
        foreach (string level in new[] { "Easy", "Medium", "Hard", "Expert" })
        {
            byte[] data = File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources", level + ".bytes"));
            // Each level file holds exactly three puzzles of 81 bytes.
            Assert.Equal(3 * 81, data.Length);
            for (int p = 0; p < data.Length; p += 81)
            {
                int[] grid = data.Skip(p).Take(81).Select(b => b % 10).ToArray();
                for (int i = 0; i < 9; i++)
                {
                    // Nine digits from 0 to 9 whose distinct values sum to 45 must be 1 to 9. The
                    // largest eight distinct values sum to only 44, and all ten would need ten
                    // cells.
                    Assert.Equal(45, Enumerable.Range(0, 9).Select(k => grid[i * 9 + k]).Distinct().Sum());
                    Assert.Equal(45, Enumerable.Range(0, 9).Select(k => grid[k * 9 + i]).Distinct().Sum());
                    // This walks box i cell by cell: for i = 4 and k = 5 it reads row 4, column 5,
                    // in the middle box.
                    Assert.Equal(45, Enumerable.Range(0, 9).Select(k => grid[(i / 3 * 3 + k / 3) * 9 + i % 3 * 3 + k % 3]).Distinct().Sum());
                }
                int hidden = data.Skip(p).Take(81).Count(b => b > 9);
                // lastHidden changes only after a file's last puzzle. So each puzzle must hide
                // more cells than the previous level's last puzzle, not more than its own
                // siblings. For Easy the bound is 0.
                Assert.True(hidden > lastHidden);
                if (p == data.Length - 81) lastHidden = hidden;
            }
        }
    }

    [Fact]
    public void BonusAndMultiplierNeverFallBelowOne()
    {
        Game.NewGame();
        // After one frame, 200 seconds of play brings the multiplier down to its floor of 1.
        GameData.inst.timeSec = 200f;
        Engine.Frame();
        Assert.Equal(1, GameData.inst.multiply);
        Cell cell = Game.FirstOpen();
        GameData.inst.lastGoodTime = 100f;
        UICamera.Tap(cell.name);
        UICamera.Tap("Digit" + cell.digit);
        // With the last good move 100 seconds back, the bonus also sits at 1, so a right move
        // scores 1 + 1.
        Assert.Equal(1 + 1, GameData.inst.score);
    }

    [Fact]
    public void RightDigitClearsAllNotesOnlyWithAutoRemove()
    {
        Game.NewGame();
        Cell noted = Game.FirstOpen(1);
        noted.notes = new List<int> { 3 };
        Cell cell = Game.FirstOpen();
        Game.Enter(cell, cell.digit);
        // Without auto remove, a right entry elsewhere leaves other notes alone. With removeNotes
        // on, entering the noted cell's digit empties its notes.
        Assert.Equal("3", noted.labelNotes.text);
        GameController.inst.removeNotes = true;
        Game.Enter(noted, noted.digit);
        Assert.Empty(noted.notes);
    }

    [Fact]
    public void StatsKeepBestScoreAndRunPerLevelBestsAndTimesAndUnlockOnPerfect()
    {
        Game.NewGame("Hard");
        GameData data = GameData.inst;
        data.maxLevel = Dealer.Level.Hard;
        data.score = 500;
        data.timeSec = 90f;
        data.mistake = 3;
        data.UpdateStats();
        // The first update counts this game as a perfect play with 3 mistakes, and Hard unlocks
        // Expert.
        Assert.Equal(new[] { 500, 1, 90, 1, 1 }, new[] { data.hardBestScore, data.bestRun, data.hardTimeSec, data.hardBestRun, data.pefectPlays });
        Assert.Equal(Dealer.Level.Expert, data.maxLevel);
        data.maxLevel = Dealer.Level.Hard;
        data.score = 400;
        data.timeSec = 60f;
        data.mistake = 4;
        data.UpdateStats();
        // With 4 mistakes, neither the perfect plays nor the unlock change. The best score stays
        // 500, the best Hard time drops to 60, and the Easy bests stay 0.
        Assert.Equal(new[] { 500, 500, 1, 60, 1, 1, 2 }, new[] { data.hardBestScore, data.bestScore, data.bestRun, data.hardTimeSec,
            data.hardBestRun, data.pefectPlays, data.totalRuns });
        Assert.Equal(Dealer.Level.Hard, data.maxLevel);
        Assert.Equal(0, data.easyBestScore);
        data.score = 700;
        data.UpdateStats();
        // A score of 700 raises the best score and brings bestRun to 3.
        Assert.Equal(new[] { 700, 3 }, new[] { data.bestScore, data.bestRun });
    }

    [Fact]
    public void AFinishedBoardIsSavedAsNoneAndNoSelectionAsNine()
    {
        Game.NewGame();
        Board.inst.curCell = null;
        PrefSerializer.SaveSettings();
        // No selected cell is saved as row 9 and loads back as null.
        Assert.Equal(9, PlayerPrefs.GetInt("SelectedRow"));
        PrefSerializer.LoadSettings();
        Assert.Equal(Dealer.Level.Easy, Board.inst.boardState);
        Assert.Null(Board.inst.curCell);
        GameController.inst.completed = true;
        PrefSerializer.SaveSettings();
        // A completed board is saved as level -1 and loads back as None.
        Assert.Equal(-1, PlayerPrefs.GetInt("Level"));
        PrefSerializer.LoadSettings();
        Assert.Equal(Dealer.Level.None, Board.inst.boardState);
    }

    [Fact]
    public void SwitchesStartWithTheirDefaultsAndShowSavedValues()
    {
        Game.Start();
        Game.Tap("Options");
        // Opening Options with no saved values writes the defaults 1, 1, 1 and 0, and the switches
        // match them.
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("SoundEffects"),
            PlayerPrefs.GetInt("UseAutoSelect"), PlayerPrefs.GetInt("AutoRemoveNotes") });
        Assert.True(Game.Find<BtnOnOff>("UseAutoSelect").isOn);
        Assert.False(Game.Find<BtnOnOff>("AutoRemoveNotes").isOn);

        Game.Start();
        // Values saved before Options opens are shown on the switches and applied: sound off sets
        // the volume to 0, and note removal turns on.
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("SoundEffects", 0);
        PlayerPrefs.SetInt("AutoRemoveNotes", 1);
        Game.Tap("Options");
        Assert.False(Game.Find<BtnOnOff>("SoundEffects").isOn);
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.True(GameController.inst.removeNotes);
        Assert.True(Game.Find<BtnOnOff>("Music").isOn);
    }

    [Fact]
    public void EscapeLeadsHomeFromEachScreen()
    {
        // Escape from Help, Options or Stats returns home without the quit dialog.
        foreach (string screen in new[] { "Help", "Options", "Stats" })
        {
            Game.Start();
            Game.Tap(screen);
            Game.Do("key escape");
            Assert.True(Game.Shown("Play"));
            Assert.False(DialogManager.Instance.isOpen);
        }
        Game.NewGame();
        // In a game, escape leads home. After Resume, escape leads home again with the game
        // paused.
        Game.Do("key escape");
        Assert.True(Game.Shown("Play"));
        Assert.False(GameController.inst.IsCurrentGameActive);
        Game.Tap("Resume");
        Game.Do("key escape");
        Assert.True(Game.Shown("Play"));
        Assert.True(GameController.inst.paused);
    }

    [Fact]
    public void OnlineTheFirstEscapeOnlyMarksTheAdAndShowsIt()
    {
        Game.Start();
        // When online, the first escape only sets showAd and shows StartApp. The second escape
        // opens the quit dialog.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Game.Do("key escape");
        Assert.False(DialogManager.Instance.isOpen);
        Assert.Equal(1, PlayerPrefs.GetInt("showAd"));
        Assert.True(Game.Shown("StartApp"));
        Game.Do("key escape");
        Assert.True(DialogManager.Instance.isOpen);
    }
}

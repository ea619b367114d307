/*
 * Drives whole player tasks through the start's command loop. Each test launches with
 * Engine.Reset, Game.Start or Game.NewGame, then taps objects by name, sends keys, waits and
 * pauses. It checks shown objects, label texts, saved settings and the sound names that the audio
 * stub collects in Engine.sounds. GameData.inst, Board.inst, PlayerPrefs and Engine.sounds are
 * static and shared, and the assembly turns off parallel runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, driven through the start as a player would.
public class JobTests
{
    [Fact]
    public void LaunchShowsTheSplashThenTheHomeScreenWithItsSound()
    {
        // The engine is reset with no settings file, and showAd is planted as 1 before level 0
        // loads, so the asserts that follow can see the launch clear it.
        Engine.Reset(null);
        PlayerPrefs.SetInt("showAd", 1);
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadLevel(0);
        Assert.Equal(0, PlayerPrefs.GetInt("showAd"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdShow"));
        // At 0.9 seconds the splash is still up and no UI Root exists yet. After 0.3 seconds more,
        // 1.2 in all, the ad manager, the home screen and the home sound have all arrived.
        Engine.Run(0.9f);
        Assert.DoesNotContain(Engine.objects, o => o.name == "UI Root");
        Engine.Run(0.3f);
        Assert.True(AppLovinHandler.manager);
        Assert.True(Game.Shown("HomeScreen"));
        Assert.Equal(Dealer.Level.None, Board.inst.boardState);
        Assert.Contains("home", Engine.sounds);
    }

    [Fact]
    public void PlaySlidesTheLevelPanelInAndBackOrEscapeHidesIt()
    {
        Game.Start();
        Game.Tap("Play");
        Assert.True(Game.Shown("Easy"));
        Assert.False(Game.Shown("Play"));
        Game.Tap("Back");
        Assert.True(Game.Shown("Play"));
        Game.Tap("Play");
        // Escape does what Back did above: the Play button returns, the level panel goes and show
        // mode stays off.
        Game.Do("key escape");
        Assert.True(Game.Shown("Play"));
        Assert.False(Game.Shown("Easy"));
        Assert.False(GameController.inst.IsShowModeEnabled);
    }

    [Fact]
    public void LevelButtonDealsAFreshGameAndALockedLevelIgnoresTaps()
    {
        Game.Start();
        Game.Tap("Play");
        // Score, mistakes and hints are dirtied and a digit key is hidden before the deal. The
        // asserts then show that a level tap sets the counters to 0, 0, 5 and 30 and shows every
        // digit key again.
        GameData.inst.score = 99;
        GameData.inst.mistake = 3;
        GameData.inst.hintCount = 1;
        Game.Find<DigitButton>("Digit5").gameObject.SetActive(false);
        Game.Tap("Medium");
        Assert.True(Game.Shown("PlayScreen"));
        Assert.Equal(Dealer.Level.Medium, Board.inst.boardState);
        // Medium leaves 46 of the 81 cells open.
        Assert.Equal(46, Board.inst.cells.Cast<Cell>().Count(c => !c.locked));
        Assert.Equal(new[] { 0, 0, 5, 30 }, new[] { GameData.inst.score, GameData.inst.mistake, GameData.inst.hintCount, GameData.inst.multiply });
        Assert.True(Game.Shown("Digit5"));

        // This is a second start with maxLevel capped at Medium. The Hard tap makes
        // Program.Command return something other than null, unlike every tap that Game.Do accepts.
        // The lock icon shows and no board is dealt, so the state stays None.
        Game.Start();
        GameData.inst.maxLevel = Dealer.Level.Medium;
        Game.Tap("Play");
        Assert.NotNull(Program.Command("tap Hard"));
        Assert.True(Game.Find<LevelButton>("Hard").lockButton.gameObject.activeSelf);
        Assert.Equal(Dealer.Level.None, Board.inst.boardState);
    }

    [Fact]
    public void SelectingAnOpenCellLightsItsLockedPeersAndEnablesTheHint()
    {
        Game.NewGame();
        Cell open = Game.FirstOpen();
        Game.Select(open);
        Assert.Same(open, Board.inst.curCell);
        Assert.True(open.hilight.enabled);
        // In the cell's row and column, only the locked peers and the cell itself are lit.
        foreach (Cell peer in Board.inst.GetRowCells(open.row).Concat(Board.inst.GetColCells(open.col)))
            Assert.Equal(peer.locked || peer == open, peer.hilight.enabled);
        Assert.True(Game.Find<UIButton>("Hint").isEnabled);

        // Selecting a given cell lights exactly the locked cells that hold its digit, and the hint
        // is turned off.
        Cell given = Board.inst.cells.Cast<Cell>().First(c => c.locked);
        Game.Select(given);
        foreach (Cell cell in Board.inst.cells)
            Assert.Equal(cell.locked && cell.digit == given.digit, cell.hilight.enabled);
        Assert.False(Game.Find<UIButton>("Hint").isEnabled);
    }

    [Fact]
    public void DigitKeysScoreARightMoveCountAWrongOneAndInformWithoutAnOpenCell()
    {
        Game.NewGame();
        Cell cell = Game.FirstOpen();
        // The sounds are cleared after the deal, so only this move's sounds are compared.
        Engine.sounds.Clear();
        // Game.Wrong never returns the cell's own digit: 9 gives 1, and 4 gives 5.
        Game.Enter(cell, Game.Wrong(cell));
        Assert.Equal(1, GameData.inst.mistake);
        Assert.Equal(new[] { "wrong" }, Engine.sounds);
        Assert.False(cell.labelDigit.enabled);
        Engine.sounds.Clear();
        // The cell is still selected after the wrong entry, so this tap puts its right digit in.
        // The expected score is 30 + 60 - 2, which is 88, and the Score label shows it.
        Game.Tap("Digit" + cell.digit);
        Assert.True(cell.locked);
        Assert.Equal(cell.digit.ToString(), cell.labelDigit.text);
        Assert.Equal(30 + 60 - 2, GameData.inst.score);
        Assert.Equal("88", Game.Text("Score"));
        Assert.Contains("right", Engine.sounds);
        // The selected cell is now locked, and a digit tap there brings up the Information panel.
        Game.Tap("Digit1");
        Assert.True(Game.Shown("Information"));
        Game.Tap("Close");
        Assert.False(Game.Shown("Information"));
    }

    [Fact]
    public void TimerAndMultiplierRunWhileUnpausedAndStopInTheHelp()
    {
        Game.NewGame();
        // An 11-second wait shows 00:12 on the clock and drops the multiplier from the 30 of a
        // fresh deal to 28.
        Game.Do("wait 11");
        Assert.Equal("00:12", Game.Text("Time"));
        Assert.Equal("x28", Game.Text("Multiply"));
        Game.Tap("HelpInGame");
        // The help screen freezes timeSec through a 5-second wait. After Back, the clock has moved
        // on by more than 0.9 seconds.
        float frozen = GameData.inst.timeSec;
        Game.Do("wait 5");
        Assert.Equal(frozen, GameData.inst.timeSec);
        Game.Tap("Back");
        Assert.True(GameData.inst.timeSec > frozen + 0.9f);
    }

    [Fact]
    public void NoteKeysToggleTheSelectedCellsNotesAndFollowTheSelection()
    {
        Game.NewGame();
        Cell first = Game.FirstOpen(), second = Game.FirstOpen(1);
        Game.Select(first);
        // Note mode swaps the digit keys for the note keys and shows the edit icon.
        Game.Tap("Note");
        Assert.True(Game.Shown("NoteKeys"));
        Assert.False(Game.Shown("Digits"));
        Assert.True(Game.Shown("EditIcon"));
        Game.Tap("Note4");
        Game.Tap("Note2");
        // Notes keep the order they were tapped in: 4 then 2 reads 42. Tapping 4 again later
        // leaves 2.
        Assert.Equal("42", first.labelNotes.text);
        Assert.True(Game.Find<NoteButton>("Note4").isOn);
        // The note keys' on state follows the selected cell: it is off for the second cell and on
        // again for the first.
        Game.Select(second);
        Assert.False(Game.Find<NoteButton>("Note4").isOn);
        Game.Select(first);
        Assert.True(Game.Find<NoteButton>("Note4").isOn);
        Game.Tap("Note4");
        Assert.Equal("2", first.labelNotes.text);
        // Leaving note mode brings the digit keys and the note icon back.
        Game.Tap("Note");
        Assert.True(Game.Shown("Digit1"));
        Assert.True(Game.Shown("NoteIcon"));
    }

    [Fact]
    public void HintSpendsOneAndPointsAtTheRightDigitKey()
    {
        Game.NewGame();
        Cell cell = Game.FirstOpen();
        Game.Select(cell);
        Game.Tap("Hint");
        // A fresh deal gives 5 hints, so one hint leaves 4. The hint icon moves under the key of
        // the cell's right digit, and the Hint button turns off.
        Assert.Equal(4, GameData.inst.hintCount);
        Assert.Equal("Digit" + cell.digit, GameController.inst.hintIcon.transform.parent.name);
        Assert.True(GameController.inst.hintIcon.activeInHierarchy);
        Assert.False(Game.Find<UIButton>("Hint").isEnabled);
        Assert.Equal("4", Game.Text("Hint"));
    }

    [Fact]
    public void TheLastRightDigitEndsTheGameWithStatsAndTheResult()
    {
        Game.NewGame();
        Cell last = Game.FirstOpen();
        // Every other cell is locked, so one right entry fills the board.
        foreach (Cell cell in Board.inst.cells)
            if (cell != last) cell.locked = true;
        Game.Enter(last, last.digit);
        Assert.True(GameController.inst.completed);
        Assert.True(Game.Shown("Result"));
        Assert.True(Game.Shown("Perfect"));
        int score = GameData.inst.score;
        // After one run without mistakes, the totals, best score and run, perfect plays and Easy
        // bests all take this game's values.
        Assert.Equal(new[] { 1, score, 1, 1, score, 1 }, new[] { GameData.inst.totalRuns, GameData.inst.bestScore,
            GameData.inst.bestRun, GameData.inst.pefectPlays, GameData.inst.easyBestScore, GameData.inst.easyBestRun });
        Assert.Equal(score.ToString(), Game.Text("ResultBestScore"));
        Assert.False(Game.Shown("Digit" + last.digit));
        Game.Tap("Done");
        Assert.True(Game.Shown("HomeScreen"));
        // A finished game leaves nothing to resume.
        Assert.False(Game.Find<UIButton>("Resume").isEnabled);
    }

    [Fact]
    public void HomePausesAndResumeGoesOnWithTheGame()
    {
        Game.Start();
        // Resume is off before any game has been dealt.
        Assert.False(Game.Find<UIButton>("Resume").isEnabled);
        Game.NewGame();
        Game.Tap("Home");
        Assert.True(GameController.inst.paused);
        Assert.True(Game.Shown("PlayScreen"));
        // Escape leads home. Options and then its Home button return there, and the labels read
        // Paused and Easy.
        Game.Do("key escape");
        Game.Tap("Options");
        Game.Tap("Home");
        Assert.Equal("Paused", Game.Text("Pause"));
        Assert.Equal("Easy", Game.Text("Level"));
        Game.Tap("Resume");
        Assert.True(Game.Shown("PlayScreen"));
        Assert.False(GameController.inst.paused);
        Assert.Equal(Dealer.Level.Easy, Board.inst.boardState);
    }

    [Fact]
    public void StatsShowTheTotalsAndResetClearsThem()
    {
        Game.Start();
        // 3725 seconds is 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
        GameData.inst.totalTimeSec = 3725;
        GameData.inst.totalRuns = 4;
        GameData.inst.hardBestScore = 512;
        Game.Tap("Stats");
        Assert.Equal("01:02:05", Game.Text("TotalTimeSec"));
        Assert.Equal("4", Game.Text("TotalRuns"));
        Assert.Equal("512", Game.Text("HardBestScore"));
        Game.Tap("Reset");
        Assert.Equal("00:00:00", Game.Text("TotalTimeSec"));
        Assert.Equal("0", Game.Text("TotalRuns"));
    }

    [Fact]
    public void OptionSwitchesSetWhatTheyControlAndAreSavedWhenHidden()
    {
        Game.Start();
        Game.Tap("Options");
        // Each switch is tapped once from its default: Music, SoundEffects and UseAutoSelect start
        // on, and AutoRemoveNotes starts off. So music, sound effects and auto select end off, and
        // note removal ends on.
        foreach (string name in new[] { "Music", "SoundEffects", "AutoRemoveNotes", "UseAutoSelect" }) Game.Tap(name);
        GameController gc = GameController.inst;
        Assert.Equal(new[] { false, true, false }, new[] { gc.playHomeSound, gc.removeNotes, gc.focusSame });
        Assert.Equal(0f, NGUITools.soundVolume);
        // The knob of a switch that is on sits to the right of centre.
        Assert.True(Game.Find<BtnOnOff>("AutoRemoveNotes").GetComponentInChildren<UISprite>().transform.localPosition.x > 0);
        Engine.sounds.Clear();
        // With effects off, leaving by Home plays no sound. The four switches are written to the
        // settings as the panel hides.
        Game.Tap("Home");
        Assert.Empty(Engine.sounds);
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("SoundEffects"),
            PlayerPrefs.GetInt("AutoRemoveNotes"), PlayerPrefs.GetInt("UseAutoSelect") });
    }

    [Fact]
    public void HelpPagesThroughAndStopsAtTheEnds()
    {
        Game.Start();
        Game.Tap("Help");
        Assert.True(Game.Shown("Page1"));
        // There are three pages, and Prev is off on the first page.
        Assert.False(Game.Find<UIButton>("Prev").isEnabled);
        Game.Tap("Next");
        Game.Tap("Next");
        Assert.True(Game.Shown("Page3"));
        Assert.Equal("3/3", Game.Text("Step"));
        // Next is off on the last page, and the Step label reads page over total.
        Assert.False(Game.Find<UIButton>("Next").isEnabled);
        Game.Tap("Prev");
        Assert.Equal("2/3", Game.Text("Step"));
        Assert.True(Game.Shown("Page2"));
    }

    [Fact]
    public void BackKeyOnTheHomeScreenAsksBeforeQuitting()
    {
        Game.Start();
        Game.Do("key escape");
        // Escape on the home screen opens the quit dialog. No keeps the game running, and yes sets
        // Engine.quit, the flag that Application.Quit sets in the stub.
        Assert.True(DialogManager.Instance.isOpen);
        Game.Do("no");
        Assert.False(Engine.quit);
        Game.Do("key escape");
        Game.Do("yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseSavesTheGameAndTheNextLaunchRestoresIt()
    {
        // A temporary file serves as the settings file. The pause command saves into it, and the
        // second start reads it back.
        string prefs = Path.GetTempFileName();
        Game.Start(prefs);
        Game.Tap("Play");
        Game.Tap("Hard");
        // One open cell gets its right digit. The next one gets a note of 7 and a hint, so it is
        // the cell that is selected when the game pauses.
        Cell right = Game.FirstOpen(), noted = Game.FirstOpen(1);
        Game.Enter(right, right.digit);
        Game.Select(noted);
        Game.Tap("Note");
        Game.Tap("Note7");
        Game.Tap("Hint");
        int score = GameData.inst.score;
        Game.Do("pause");
        Game.Start(prefs);
        // The file is deleted straight after the second start, before any assert can fail.
        File.Delete(prefs);
        Assert.Equal(Dealer.Level.Hard, Board.inst.boardState);
        // On the restored board the cells are found again by their row and column.
        Assert.True(Game.Cell(right.row, right.col).labelDigit.enabled);
        Assert.Equal("7", Game.Cell(noted.row, noted.col).labelNotes.text);
        Assert.Equal(noted.name, Board.inst.curCell.name);
        Assert.Equal(new[] { score, 4 }, new[] { GameData.inst.score, GameData.inst.hintCount });
        Assert.Equal("Paused", Game.Text("Pause"));
        Assert.Equal("Hard", Game.Text("Level"));
        Game.Tap("Resume");
        Assert.True(Game.Shown("PlayScreen"));
    }

    [Fact]
    public void ScreenFitRaisesTheHeightOnlyOnANarrowerScreen()
    {
        Game.Start();
        // On the stub's 720 by 1280 screen the UI Root height is 1422. On a 1080 by 1440 screen it
        // stays at 1280.
        Assert.Equal(1422, Game.Find<UIRoot>("UI Root").manualHeight);
        Game.Do("screen 1080 1440");
        Assert.Equal(1280, Game.Find<UIRoot>("UI Root").manualHeight);
        // This puts back the stub's default screen size for the tests that follow.
        Game.Do("screen 720 1280");
    }

    [Fact]
    public void AdFlagsAreSetAndTheWrongMoveFeedbackClearsItself()
    {
        Game.NewGame();
        // A new game sets addisplay and mainmenuad to 1 and leaves addisplay3 at 0.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefs.GetInt("addisplay"), PlayerPrefs.GetInt("mainmenuad"), PlayerPrefs.GetInt("addisplay3") });
        Cell cell = Game.FirstOpen();
        Game.Select(cell);
        UICamera.Tap("Digit" + Game.Wrong(cell));
        // A wrong digit sets WrongMoveTaken. MoveInfo shows 0.3 seconds later, and 0.5 seconds
        // after that both are cleared.
        Assert.True(GameController.inst.WrongMoveTaken);
        Engine.Run(0.3f);
        Assert.True(Game.Shown("MoveInfo"));
        Engine.Run(0.5f);
        Assert.False(GameController.inst.WrongMoveTaken);
        Assert.False(Game.Shown("MoveInfo"));
        // Showing the result widget is by itself enough to set addisplay3 to 1.
        GameController.inst.resultWidget.gameObject.SetActive(true);
        Assert.Equal(1, PlayerPrefs.GetInt("addisplay3"));
    }
}

/*
 * Drives one puzzle session of a Unity game. It switches between the home, play, stats, options
 * and help panels, starts games through Dealer and GameData, and turns each correct or wrong entry
 * reported by Good or Bad into sounds, score and locked cells. Update advances the shared GameData
 * timer and multiplier only while paused is false, so every screen method sets paused as part of
 * switching. IsCurrentGameActive and IsShowModeEnabled decide what the Escape key does. The menu
 * and mode widgets slide with paired TweenPosition components, and their factors are snapped back
 * whenever the home screen is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class GameController : MonoBehaviour {
	public UIWidget homeScreen;
	public UIWidget playScreen;
	public UIWidget statsScreen;
	public UIWidget optionScreen;
	public UIWidget helpScreen;
	public UIWidget helpScreen2;
	public UIWidget menuWidget;
	public UIWidget modeWidget;
	public UIWidget resultWidget;
	public UIWidget informationWidget;
	
	public GameObject digitButtons;
    /// <summary>
    /// digitButtonsTween is indexed by digit minus one, so entry 0 belongs to digit 1 and nine
    /// digits need nine entries.
    /// </summary>
    public TweenRotation[] digitButtonsTween;
    public GameObject hintIcon;
    public TweenPosition hintIconPositionTweener;
    public TweenColor hintIconColorTweener;
	public GameObject noteButtons;
	public BtnNote buttonNote;
	
	[HideInInspector]
	public bool focusSame = true;
	
	/// <summary>
	/// True from NewGame until EndGame or HomeScreen. While it is true the Escape key is ignored
	/// and ShowHomeScreen keeps the play screen up.
	/// </summary>
	public bool IsCurrentGameActive=false;
	
	public Board board;
	private bool _paused = true;
	private bool _completed;
	private bool _isNoting;
	   
	public static GameController inst = null;
	
    public AudioClip wrongMoveClip;
    public AudioClip correctMoveClip;
    public AudioClip oneSetComplete;
    
    public AudioClip homeSound;
    
    [HideInInspector]
    public bool playHomeSound;
    
    [HideInInspector]
    public bool removeNotes;
    
    /// <summary>
    /// Raised by Bad; MoveInfo clears it when its scale tween finishes.
    /// </summary>
    private bool wrongMoveTaken;
	
    public bool WrongMoveTaken
    {
    	get { return wrongMoveTaken; }
    	set { wrongMoveTaken = value; }
    }
    
	void Awake() 
	{
	}
	
	void Start() 
	{
		// The static instance is assigned here in Start, not Awake, so other scripts that read
		// GameController.inst before this runs see null.
		inst = this;
		board.Init();
		menuWidget.gameObject.SetActive(true);
		modeWidget.gameObject.SetActive(true);
		
		IsCurrentGameActive=false;
		
		// These assignments go through the property setters. Setting isNoting to false already
		// swaps the digit and note panels and calls buttonNote.RefreshState, so those references
		// must be set before Start.
		paused = true;
		completed = false;
		isNoting = false;
		PrefSerializer.LoadSettings();
		
		if(PlayerPrefs.GetInt("Music",1) == 1){
			playHomeSound = true;
		}else{
			playHomeSound = false;
		}
		
		
		ShowHomeScreen();	
	}
		
	void Update() 
	{
		if (!paused)
		{
			// Time.deltaTime is zero while Time.timeScale is 0, so the clock also freezes during
			// ShowHelpScreenGameplay.
			GameData.inst.timeSec += Time.deltaTime;
			// The multiplier drops by one every five seconds of play. With maxMultiply 30 and
			// timeSec 42.3, 42.3 / 5 truncates to 8, giving 22. From 150 seconds on the result is
			// 0 or less, and the clamp below holds it at 1.
			GameData.inst.multiply = GameData.inst.maxMultiply - (int)(GameData.inst.timeSec / 5);
			if (GameData.inst.multiply < 1)
			{
				GameData.inst.multiply = 1;
			}
		}
		
		if (Input.GetKeyUp(KeyCode.Escape))
        {	
			// Escape is handled only outside a running game, and the checks run in order. The quit
			// prompt wins when the home screen is up and the mode widget is hidden. The mode
			// widget slides away only when none of the listed screens matched first.
			if(IsCurrentGameActive==false)
			{
				if(homeScreen.gameObject.activeSelf && IsShowModeEnabled==false)
			 	{
					StartCoroutine("ShowQuitGamePopUp");
			 	} 
				else if (helpScreen.gameObject.activeSelf) 
				{
					homeScreen.gameObject.SetActive(true);
					helpScreen.gameObject.SetActive(false);
				} 
				else if (optionScreen.gameObject.activeSelf) 
				{
					homeScreen.gameObject.SetActive(true);
					optionScreen.gameObject.SetActive(false);
				} 
				else if (playScreen.gameObject.activeSelf) 
				{
            		// HomeScreen also pauses and clears IsCurrentGameActive, though the flag is
            		// already false here.
            		HomeScreen();
        		} 
				else if (statsScreen.gameObject.activeSelf) 
				{
					homeScreen.gameObject.SetActive(true);
					statsScreen.gameObject.SetActive(false);
				} 
				else if(IsShowModeEnabled==true) 
				{
            		HideModeWidget();
        		} 
			}
        }
		
	}
	
	public IEnumerator ShowQuitGamePopUp() 
	{
	    // Waiting zero seconds still yields, so the dialog work resumes on a later frame than the
	    // key press.
	    yield return new WaitForSeconds(0f);
	    DialogManager.Instance.SetLabel("Yes", "No", "No");

	    // With a connection, a showAd value of 0 only flips that preference to 1 and shows no
	    // dialog, so the prompt appears from the next Escape onward. Offline, the prompt always
	    // appears.
	    if (Application.internetReachability != NetworkReachability.NotReachable) {
	        if (PlayerPrefs.GetInt("showAd") == 0) {
	            PlayerPrefs.SetInt("showAd", 1);
	        } else {
	            DialogManager.Instance.ShowSelectDialog("Application Quit", "Do you really want to quit?", 
	                (result) => {
	                    if (result) {
	                        Application.Quit();
	                    }
	                });
	        }
	    } else {
	        DialogManager.Instance.ShowSelectDialog("Application Quit", "Do you really want to quit?", 
	            (result) => {
	                if (result) {
	                    Application.Quit();
	                }
	            });
	    }
	}

	
	
	public bool paused
    {
		get { return _paused; }
		set { _paused = value;	}
	}

	public bool completed
    {
		get { return _completed; }
		set { _completed = value; }
	}
	
	public bool isNoting
	{
		get { return _isNoting; }
		set
		{
            _isNoting = value;
            // The setter has side effects. It refreshes the note button, swaps which button panel
            // is visible, and on entering note mode reinitialises the NoteButtons.
            buttonNote.RefreshState();
            if (_isNoting)
            {
                digitButtons.SetActive(false);
                noteButtons.SetActive(true);
				RefreshNoteButtons();
            }
			else
			{
                digitButtons.SetActive(true);
                noteButtons.SetActive(false);
			}
		}
	}
	
	public bool isEditing
	{
		// The inverse view of note mode; assigning it goes through the isNoting setter and all its
		// side effects.
		get { return !_isNoting; }
		set { isNoting = !value; }
	}
	
	public bool canResume
    {
		get 
		{ 
			// A game can be resumed while the board holds a level other than None.
			// ShowHomeScreenFromComplete sets None, which turns this off. The setter ignores
			// assignment.
			return Board.inst && Board.inst.boardState != Dealer.Level.None;
		} 
		set
        {
		}
	}

	public void NewEasyGame()
	{
		NewGame(Dealer.Level.Easy);
	}

	public void NewMediumGame()
	{
		NewGame(Dealer.Level.Medium);
	}

	public void NewHardGame()
	{
		NewGame(Dealer.Level.Hard);
	}

	public void NewExpertGame()
	{
		NewGame(Dealer.Level.Expert);
	}

    public void NewGame(Dealer.Level level)
	{
		audio.Stop();
		
		// Dealing happens before GameData.Init, which resets the timer, score, multiplier and hint
		// count, so each new game starts from those values.
		Dealer.inst.Deal(level);
        
        // Hide Hint Icon
        hintIcon.SetActive(false);

		GameData.inst.Init();
		
		// Notes from the previous board are cleared here. Digit buttons that Good hid for
		// completed digits are shown again below, including inactive ones, because
		// GetComponentsInChildren is passed true.
		RemoveNotes ();
		
		paused = false;
		completed = false;
		
		IsCurrentGameActive=true;
		DigitButton[] digits = playScreen.GetComponentsInChildren<DigitButton>(true);
		foreach(DigitButton digit in digits)
		{
			digit.gameObject.SetActive(true);
		}
	}

	private void EndGame()
	{
		// The flags are set before UpdateStats, which reads the final score, timeSec, mistake
		// count and Board.inst.boardState to fold this game into the stored records.
		completed = true;
		paused = true;
		IsCurrentGameActive=false;
		GameData.inst.UpdateStats();

		ShowResult();
	}

    public void ToggleNoting()
    {
        isNoting = !isNoting;
    }

    public void Hint()
    {
        // A hint needs a selected, still unlocked cell and at least one remaining hint. It reveals
        // the digit stored in that cell.
        if (!Board.inst.curCell || Board.inst.curCell.locked) return;
        if (GameData.inst.hintCount < 1) return;

        GameData.inst.hintCount--;
        ShowHint(Board.inst.curCell.digit);
    }

    public UIButton hintBtn;
    
    private void ShowHint(int number) 
    {
        // Starts the rotation tween on the matching digit button; digit 7 uses index 6. The icon
        // is then parented under that button's parent at local zero.
        digitButtonsTween[number - 1].enabled = true;
        hintIcon.SetActive( true );
        Transform parent = digitButtonsTween[number - 1].transform.parent;
        hintIcon.transform.parent = parent;
        hintIcon.transform.localPosition = Vector3.zero;

        // The tween endpoints are world positions 60 and 80 units above that spot.
        Vector3 startPos  = (hintIcon.transform.position + (Vector3.up * 60));
        Vector3 endPos = (hintIcon.transform.position + (Vector3.up * 80));

        hintIconPositionTweener.from = startPos;
        hintIconPositionTweener.to = endPos;
	   
        // The hint button is disabled as soon as a hint is shown. Hint itself also refuses once
        // hintCount drops below 1.
        hintBtn.isEnabled = false;
        StartCoroutine( PlayHintIconAnimations() );
    }

    private IEnumerator PlayHintIconAnimations() 
    {
        // Both tweeners are enabled together, and the coroutine only waits out the position
        // tween's duration.
        hintIconColorTweener.enabled = true;
        hintIconPositionTweener.enabled = true;

        yield return new WaitForSeconds( hintIconPositionTweener.duration );
    }


    public void Good()
    {
    	NGUITools.PlaySound(correctMoveClip);
    	
    	// Any hint icon from an earlier hint is hidden once a correct digit lands.
    	hintIcon.SetActive( false );
    	
    	// The three counts are taken before the current cell is marked locked below. For a
    	// nine-cell set, a count of 8 means every other cell there is already locked, so the
    	// set-complete sound plays.
    	int numLockedInRow = 0;
    	int numLockedInColumn = 0;
    	int numLockedInRegion = 0;
    	
    	Cell[] cells = board.GetRowCells(Board.inst.curCell.row);
    	
    	foreach(Cell cell in cells)
    	{
    		if(cell.locked==true)
    		{
    			numLockedInRow++;
    		}
    	}
    	
    	
    	Cell[] columnCells = board.GetColCells(Board.inst.curCell.col);
    	
    	foreach(Cell cell in columnCells)
    	{
    		if(cell.locked==true)
    		{
    			numLockedInColumn++;
    		}
    	}
    	
    	
    	Cell[] regionCells = board.GetRegionCells(Board.inst.curCell.row, Board.inst.curCell.col);
    	
    	foreach(Cell cell in regionCells)
    	{
    		if(cell.locked==true)
    		{
    			numLockedInRegion++;
    		}
    	}
    	
    	
    	if(numLockedInRow == 8 || numLockedInColumn == 8 || numLockedInRegion == 8)
    	{
    		NGUITools.PlaySound(oneSetComplete);
    	}
    	
    	if (removeNotes)
		{
			RemoveNotes();
		}
    	
        Cell solvedCell = Board.inst.curCell;
        
		Board.inst.autoSelectSame = focusSame;
        solvedCell.locked = true;
        Board.inst.curCell = solvedCell;
        
        // When the board reports nine cells for this digit, every button for that digit is hidden.
        // NewGame shows them all again.
        if(Board.inst.GetAllDigitCells(solvedCell.digit).Count==9)
        {
        	DigitButton[] digits = playScreen.GetComponentsInChildren<DigitButton>(true) ;
        	foreach(DigitButton digit in digits)
        	{	
        		if(digit.digit == solvedCell.digit)
        		{
					digit.gameObject.SetActive(false);		
        		}
        	}
        }
        
        // The speed bonus is 60 minus the whole seconds since the last correct entry, with a floor
        // of 1. Example: last good at 30.0 and now 42.7 gives a period of 12.7 and a bonus of 48;
        // with multiply 22 the score rises by 70. After 59 seconds or more the bonus is 1.
        float period = GameData.inst.timeSec - GameData.inst.lastGoodTime;
		int bonus = 60 - (int)period;
        
		if (bonus < 1)
		{
			bonus = 1;
		}
		
		GameData.inst.score += GameData.inst.multiply + bonus;
		
		GameData.inst.lastGoodTime = GameData.inst.timeSec;
		
        // Completion is checked after the cell is locked and scored, so the last correct entry
        // still earns its points before EndGame records stats.
        if (Board.inst.IsCompleted())
        {
            Debug.Log("GAME OVER");
            EndGame();
        }
        
    }
    
    public void Bad()
    {
    	NGUITools.PlaySound(wrongMoveClip);
    	
        // A wrong entry only counts a mistake and raises WrongMoveTaken; score and timer are
        // unchanged. Four or more mistakes make GameData treat the game as failed.
        GameData.inst.mistake++;
        
        WrongMoveTaken = true;
    }
    
    public void RemoveNotes()
    {
		// Walks rows 0 to 8 and, for each cell, empties both the shown note label and the stored
		// note collection so the two stay in step.
		for (int r = 0; r < 9; r++)
		{
			Cell[] cells = Board.inst.GetRowCells(r);
						
			foreach (Cell tCell in cells)
			{
                tCell.labelNotes.text = string.Empty;
    			tCell._notes.Clear();
			}
		}
    }
    
    public void RefreshNoteButtons()
    {
    	// Without true, GetComponentsInChildren skips inactive NoteButtons. isNoting calls this
    	// right after activating the note panel, so they are found.
    	NoteButton[] nButtons = noteButtons.GetComponentsInChildren<NoteButton>();
        foreach (NoteButton nb in nButtons)
        {
            nb.Init();
        }    	
    }

	public void HomeScreen()
	{
		if(playHomeSound){
		audio.Stop();
		audio.PlayOneShot(homeSound);
		}
		
        // When mainmenuad is already 1, addisplay is set to 1 and mainmenuad is rewritten with the
        // same value. ShowHomeScreen handles the 0 case.
        if( PlayerPrefs.GetInt( "mainmenuad" ) == 1 ) {
			PlayerPrefs.SetInt( "addisplay", 1 );
			PlayerPrefs.SetInt( "mainmenuad", 1 );
		}
		
		homeScreen.gameObject.SetActive(true);
		playScreen.gameObject.SetActive(false);
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(false);
		helpScreen2.gameObject.SetActive(false);
		
		paused = true;
		IsCurrentGameActive=false;

		// For Fixing Mode BackMenuButton Bug
        TweenPosition tpMenu = menuWidget.GetComponent<TweenPosition>();
        TweenPosition tpMode = modeWidget.GetComponent<TweenPosition>();

	    // Sampling at 0 and 1 snaps the menu to its start and the mode widget to its end without
	    // animating. This is the same layout _HideModeWidget ends in.
	    tpMenu.Sample(0, true);
	    tpMenu.tweenFactor = 0f;

	    tpMode.Sample(1, true);
	    tpMode.tweenFactor = 1f;
	}	
    //
    // For Hiding the widgets and screens to Show Advertising
    //
    public void ShowHomeScreen()
	{
		if( playHomeSound ){
			audio.Stop();
			audio.PlayOneShot( homeSound );
		}
		
		// When mainmenuad is 0, it is set to 1 along with addisplay, so this branch runs only
		// until something resets that preference.
		if( PlayerPrefs.GetInt( "mainmenuad" ) == 0 ) {
			PlayerPrefs.SetInt( "addisplay", 1 );
			PlayerPrefs.SetInt( "mainmenuad", 1 );
		}
        // Start calls this too. With a game running, the play screen stays visible instead of
        // being replaced, but the timer is still paused as in the other branch.
        if(IsCurrentGameActive==false) // Only Show When Game Is not Active
		{
            homeScreen.gameObject.SetActive(true);
		    playScreen.gameObject.SetActive(false);
		    IsCurrentGameActive=false;
        }else{
            playScreen.gameObject.SetActive(true);
        }
		
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(false);
		helpScreen2.gameObject.SetActive(false);

		paused = true;

        TweenPosition tpMenu = menuWidget.GetComponent<TweenPosition>();
        TweenPosition tpMode = modeWidget.GetComponent<TweenPosition>();

	    tpMenu.Sample(0, true);
	    tpMenu.tweenFactor = 0f;

	    tpMode.Sample(1, true);
	    tpMode.tweenFactor = 1f;

	}
	
	
    public void ShowHomeScreenFromComplete()
	{
		if( playHomeSound ){
			audio.Stop();
			audio.PlayOneShot( homeSound );
		}
		homeScreen.gameObject.SetActive(true);
		playScreen.gameObject.SetActive(false);
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(false);

        // Clearing boardState makes canResume false and blanks pauseText and levelText, so the
        // finished board cannot be resumed.
        Board.inst.boardState = Dealer.Level.None;

		paused = true;

        TweenPosition tpMenu = menuWidget.GetComponent<TweenPosition>();
        TweenPosition tpMode = modeWidget.GetComponent<TweenPosition>();

	    tpMenu.Sample(0, true);
	    tpMenu.tweenFactor = 0f;

	    tpMode.Sample(1, true);
	    tpMode.tweenFactor = 1f;
	}
	
	public bool IsShowModeEnabled=false;
	
    public void ShowModeWidget()
	{
	    // The flag flips immediately, before the slide finishes, so Escape and HideModeWidget
	    // treat the widget as shown during the animation.
	    IsShowModeEnabled = true;
	    StopCoroutine("_ShowModeWidget");
	    StartCoroutine(_ShowModeWidget());
	}

	/// <summary>
	/// Runs a three-step sequence with one check per frame. It slides the menu forward and waits
	/// until that tween disables itself on finishing. Then it plays the mode tween in reverse and
	/// waits for that one too.
	/// </summary>
	IEnumerator _ShowModeWidget()
	{
	    TweenPosition tpMenu = menuWidget.GetComponent<TweenPosition>();
	    TweenPosition tpMode = modeWidget.GetComponent<TweenPosition>();

	    int step = 0;

	    while (true)
	    {
	        if (step == 0)
	        {
	            tpMenu.PlayForward();
	            step = 1;
	        }
	        else if (step == 1)
	        {
	            if (tpMenu.enabled == false)
	            {
	                tpMode.PlayReverse();
	                step = 2;
	            }
	        }
	        else if (step == 2)
	        {
	            if (tpMode.enabled == false)
	            {
	                break;
	            }
	        }

	        yield return 0;
	    }
	}

    public void HideModeWidget()
    {
        if (IsShowModeEnabled)
        {
            StopCoroutine("_HideModeWidget");
            // Mirrors the show sequence: the mode widget slides out first, then the menu slides
            // back. Nothing happens unless the widget is marked as shown.
            StartCoroutine(_HideModeWidget());
            IsShowModeEnabled = false;
        }
    }

    IEnumerator _HideModeWidget()
    {
        TweenPosition tpMenu = menuWidget.GetComponent<TweenPosition>();
        TweenPosition tpMode = modeWidget.GetComponent<TweenPosition>();

        int step = 0;

        while (true)
        {
            if (step == 0)
            {
                tpMode.PlayForward();
                step = 1;
            }
            else if (step == 1)
            {
                if (tpMode.enabled == false)
                {
                    tpMenu.PlayReverse();
                    step = 2;
                }
            }
            else if (step == 2)
            {
                if (tpMenu.enabled == false)
                {
                    break;
                }
            }

            yield return 0;
        }
    }

	public void ShowPlayScreen()
	{
		Debug.Log("ShowPlayScreen called");
		
		// Entering play hides the mode widget, unpauses the timer and closes the result and
		// information overlays.
		HideModeWidget();
		audio.Stop();
		homeScreen.gameObject.SetActive(false);
		playScreen.gameObject.SetActive(true);
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(false);

		paused = false;
		
		HideResult();
		HideInformation();
 	}

	public void ShowStatsScreen()
	{
		homeScreen.gameObject.SetActive(false);
		playScreen.gameObject.SetActive(false);
		statsScreen.gameObject.SetActive(true);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(false);
	}

	public void ShowHelpScreen() 
	{
		homeScreen.gameObject.SetActive(false);
		playScreen.gameObject.SetActive(false);
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(false);
		helpScreen.gameObject.SetActive(true);
	}
	
    public void ShowHelpScreenGameplay()
    {
        // A timeScale of 0 stops Update's timer and time-scaled tweens until ShowGameFromHelp sets
        // it back to 1. paused is left untouched.
        Time.timeScale = 0;
        playScreen.gameObject.SetActive(false);
        helpScreen2.gameObject.SetActive(true);
    }
	
    public void ShowGameFromHelp()
    {
        Time.timeScale = 1;
        playScreen.gameObject.SetActive(true);
        helpScreen2.gameObject.SetActive(false);
    }

	public void ShowResult()
	{
		resultWidget.gameObject.SetActive(true);
		// Notes are cleared when the result overlay opens, after EndGame has already stored the
		// stats.
		RemoveNotes ();
	}

	public void HideResult()
	{
		resultWidget.gameObject.SetActive(false);		
	}

	public void ShowInformation()
	{
		informationWidget.gameObject.SetActive(true);
	}

	public void HideInformation()
	{
		informationWidget.gameObject.SetActive(false);		
	}
	
	public void ShowOptionScreen() 
	{
		homeScreen.gameObject.SetActive(false);
		playScreen.gameObject.SetActive(false);
		statsScreen.gameObject.SetActive(false);
		optionScreen.gameObject.SetActive(true);
		helpScreen.gameObject.SetActive(false);
	}

    public void ShowGameCentreleaderBoardScreen()
    {
    }

    public void ShowMoreappScreen()
    {
    }

    public void ShowRateThisAppScreen()
    {
    }

		
    public void HideExitScreen()
    {

    }	

	/// <summary>
	/// Settings are written only when the app goes to the background, not when it returns.
	/// </summary>
	void OnApplicationPause(bool IsPause){
		if(IsPause)
		PrefSerializer.SaveSettings();
	}
	
}

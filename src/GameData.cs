/*
 * Holds the timer, score and statistics for the current game and across games, plus text
 * properties that format them for display. GameController writes timeSec, multiply, score, mistake
 * and lastGoodTime during play. Init resets them at the start of each game, and UpdateStats folds
 * a finished game into totals and per-level records for the level in Board.inst.boardState. A game
 * counts as perfect with fewer than four mistakes, and perfect games unlock the next level through
 * maxLevel. The string properties' setters ignore assignment.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

	public static GameData inst;
	public static int normalWidth = 800;
	public static int normalHeight = 1280;

	private enum PlayResult
	{
		None,
		Perfect,
		Failed
	}

	[HideInInspector]
	public int mistake;
	[HideInInspector]
	public float timeSec;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int multiply;
	[HideInInspector]
	public int hintCount;
	[HideInInspector]
	public float lastGoodTime;
	[HideInInspector]
	public int totalTimeSec;
	[HideInInspector]
	public int totalRuns;
	[HideInInspector]
	public int bestScore;
	[HideInInspector]
	public int bestRun;
	[HideInInspector]
	public int pefectPlays;
	[HideInInspector]
	public int easyBestScore;
	[HideInInspector]
	public int easyBestRun;
	[HideInInspector]
	public int easyTimeSec;
	[HideInInspector]
	public int mediumBestScore;
	[HideInInspector]
	public int mediumBestRun;
	[HideInInspector]
	public int mediumTimeSec;
	[HideInInspector]
	public int hardBestScore;
	[HideInInspector]
	public int hardBestRun;
	[HideInInspector]
	public int hardTimeSec;
	[HideInInspector]
	public int expertBestScore;
	[HideInInspector]
	public int expertBestRun;
	[HideInInspector]
	public int expertTimeSec;
	/// <summary>
	/// Starting multiplier for each game; GameController.Update lowers it by one every five
	/// seconds, down to 1.
	/// </summary>
	public int maxMultiply = 30;
	public int maxHintCount = 5;
	/// <summary>
	/// Highest level a LevelButton lets the player start. It begins at Expert, and ResetStats sets
	/// it back to Expert.
	/// </summary>
	[HideInInspector]
	public Dealer.Level maxLevel = Dealer.Level.Expert;

	#region Home & Options

	public string easyBestScoreText
	{
		get { return easyBestScore.ToString(); }
		set { }
	}

	public string easyBestRunText
	{
		get { return easyBestRun.ToString(); }
		set { }
	}

	public string easyTimeSecText
	{		
		// Splits seconds into two-digit hours, minutes and seconds: 3725 gives 01:02:05.
		get { return string.Format("{0:00}:{1:00}:{2:00}",easyTimeSec / 3600, (easyTimeSec % 3600) / 60, easyTimeSec % 60); }
		set { }
	}
	
	public string mediumBestScoreText
	{
		get { return mediumBestScore.ToString(); }
		set { }
	}

	public string mediumBestRunText
	{
		get { return mediumBestRun.ToString(); }
		set { }
	}

	public string mediumTimeSecText
	{		
		get {return string.Format("{0:00}:{1:00}:{2:00}",mediumTimeSec / 3600, (mediumTimeSec % 3600) / 60,mediumTimeSec % 60); }
		set { }
	}	
	
	public string hardBestScoreText
	{
		get { return hardBestScore.ToString(); }
		set { }
	}

	public string hardBestRunText
	{
		get { return hardBestRun.ToString(); }
		set { }
	}

	public string hardTimeSecText
	{		
		get { return string.Format("{0:00}:{1:00}:{2:00}",hardTimeSec / 3600, (hardTimeSec % 3600) / 60,hardTimeSec % 60); }
		set { }
	}
	
	public string expertBestScoreText
	{
		get { return expertBestScore.ToString(); }
		set { }
	}

	public string expertBestRunText
	{
		get { return expertBestRun.ToString(); }
		set { }
	}

	public string expertTimeSecText
	{		
		get { return string.Format("{0:00}:{1:00}:{2:00}",expertTimeSec / 3600, (expertTimeSec % 3600) / 60,expertTimeSec % 60); }
		set { }
	}	

	#endregion

	#region Result
	//
	// Bestscore Case
	//	
	public string resultBestScoreText
	{
		get 
		{ 
			// Without a board the text is 0; a level of None also falls through to the default 0.
			if (Board.inst == null)
			{
				return "0";
			}
			switch (Board.inst.boardState)
			{
				case Dealer.Level.Easy:
					return easyBestScoreText;
				case Dealer.Level.Medium:
					return mediumBestScoreText;
				case Dealer.Level.Hard:
					return hardBestScoreText;
				case Dealer.Level.Expert:
					return expertBestScoreText;
				default:
					return "0";
			}		
		}
		set { }
	}

	//
	// Bestrun Case
	//
	public string resultBestRunText
	{
		get 
		{ 
			if (Board.inst == null)
			{
				return "0";
			}
			switch (Board.inst.boardState)
			{
				case Dealer.Level.Easy:
					return easyBestRunText;
				case Dealer.Level.Medium:
					return mediumBestRunText;
				case Dealer.Level.Hard:
					return hardBestRunText;
				case Dealer.Level.Expert:
					return expertBestRunText;
				default:
					return "0";
			}				
		}
		set { }
	}

	/// <summary>
	/// True when the current mistake count is below four, the same test UpdateStats uses.
	/// </summary>
	public bool reslutPerfectPlay
	{
		get 
		{ 
			if (GetResult() == PlayResult.Perfect)
			{
				return true;
			}
			return false;
		
		}
		set
		{
		}
	}

	#endregion

	void Start()
	{		
		// Assigned in Start, so GameData.inst is null for any code that runs before this component
		// starts.
		inst = this;
	}

	public void Init()
	{
		mistake = 0;
		timeSec = 0.0f;
		score = 0;
		// Called from NewGame after the deal. The multiplier and hint count refill to their
		// maxima, and a lastGoodTime of 0 makes the first speed bonus count from the game's start.
		multiply = maxMultiply;
		hintCount = maxHintCount;
		lastGoodTime = 0;
	}

	/// <summary>
	/// Clears only the totals, the overall best and maxLevel; per-level scores, times and run
	/// counts are kept.
	/// </summary>
	public void ResetStats()
	{
		totalTimeSec = 0;
		totalRuns = 0;
		bestScore = 0;
		bestRun = 0;
		pefectPlays = 0;
		maxLevel = Dealer.Level.Expert;
	}

	public void UpdateStats()
	{
      
		// Time is truncated to whole seconds before being added, so a 125.9 second game adds 125.
		totalTimeSec += (int)timeSec;
		totalRuns++;

		// bestRun stores the run number, totalRuns after its increment, on which the overall best
		// score was set.
		if (score > bestScore)
		{
			bestScore = score;
			bestRun = totalRuns;
		}
		
		// update easy best score.. if it's better
		if(score > easyBestScore && Board.inst.boardState==Dealer.Level.Easy)		
		{
			easyBestScore = score;
		}
		 
		// check whether this is best score.. for all..
		if (score > easyBestScore || score > mediumBestScore || score > hardBestScore || score > expertBestScore)
		{
			switch (Board.inst.boardState)
			{
				case Dealer.Level.Easy:
					if (score > easyBestScore) easyBestScore = score;
					break;
				case Dealer.Level.Medium:
					if (score > mediumBestScore) mediumBestScore = score;
					break;
				case Dealer.Level.Hard:
					if (score > hardBestScore) hardBestScore = score;
					break;
				case Dealer.Level.Expert:
					if (score > expertBestScore) expertBestScore = score;
					break;
			}
		}

		// update time only for the first time any of this run.. and leave it like that..
		if(easyTimeSec==0 || mediumTimeSec==0 || hardTimeSec==0 || expertTimeSec==0)		
		{
			switch (Board.inst.boardState)
			{
			case Dealer.Level.Easy:
				if (easyTimeSec == 0) easyTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Medium:
				if (mediumTimeSec == 0) mediumTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Hard:
				if (hardTimeSec == 0) hardTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Expert:
				if (expertTimeSec == 0) expertTimeSec=(int)timeSec;
				break;
			}	
		}

		// check whether this is best time.. for all..
		if(easyTimeSec>timeSec || mediumTimeSec>timeSec || hardTimeSec>timeSec || expertTimeSec>timeSec)		
		{
			switch (Board.inst.boardState)
			{
			case Dealer.Level.Easy:
				if (easyTimeSec > timeSec) easyTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Medium:
				if (mediumTimeSec > timeSec) mediumTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Hard:
				if (hardTimeSec > timeSec) hardTimeSec=(int)timeSec;
				break;
			case Dealer.Level.Expert:
				if (expertTimeSec > timeSec) expertTimeSec=(int)timeSec;
				break;
			}	
		}
		// update bestrun
		if (GetResult() == PlayResult.Perfect)
		{
			switch (Board.inst.boardState)
			{
			case Dealer.Level.Easy:
				easyBestRun++;
				break;
			case Dealer.Level.Medium:
				mediumBestRun++;
				break;
			case Dealer.Level.Hard:
				hardBestRun++;
				break;
			case Dealer.Level.Expert:
				expertBestRun++;
				break;
			}
		}
		if (GetResult() == PlayResult.Perfect)
		{
			pefectPlays++;
			// A perfect game at the current maxLevel raises it one enum step, such as Easy to
			// Medium, relying on the enum's order. It never goes past Expert.
			if (Board.inst.boardState == maxLevel && maxLevel < Dealer.Level.Expert)
			{
				maxLevel++;
			}
		}
      
	}

	private PlayResult GetResult()
	{
		// Zero to three mistakes count as perfect and four or more as failed; None is never
		// returned.
		if (mistake < 4)
		{
			return PlayResult.Perfect;
		}
		return PlayResult.Failed;
	}
	
	
	public string hintCountText
	{
		get { return hintCount.ToString(); }
		set { }
	}

	public string mistakeText
	{
		get { return mistake.ToString(); }
		set { }
	}

	public string multiplyText
	{
		get { return "x" + multiply.ToString(); }
		set { }
	}

	public string scoreText
	{
		get { return score.ToString(); }
		set { }
	}

	public string timeText
	{
		get
		{
			int sec = (int)timeSec;
			// Shows minutes and seconds only: 125.7 seconds reads 02:05, and a full hour reads
			// 60:00.
			return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
		}
		set { }
	}

	public string pauseText
	{
		get
		{
			// Empty outside play mode, before a board is dealt, after completion, or while the
			// game runs. "Paused" appears only for a dealt, unfinished, paused game.
			if (!Application.isPlaying || !Board.inst || Board.inst.boardState == Dealer.Level.None)
			{
				return string.Empty;
			}

			if (GameController.inst.completed || !GameController.inst.paused)
			{
				return string.Empty;
			}
			return "Paused";
		}
		set { }
	}

	public string levelText
	{
		get
		{
			// Same conditions as pauseText, but it shows the enum name of the board's level
			// instead.
			if (!Application.isPlaying || !Board.inst || Board.inst.boardState == Dealer.Level.None)
			{
				return string.Empty;
			}

			if (GameController.inst.completed || !GameController.inst.paused)
			{
				return string.Empty;
			}

			return Board.inst.boardState.ToString();
		}
		set { }
	}

	// strings for stats

	public string totalTimeSecText
	{		
		get { return string.Format("{0:00}:{1:00}:{2:00}",totalTimeSec / 3600, (totalTimeSec % 3600) / 60,totalTimeSec % 60); }
		set { }
	}

	public string totalRunsText
	{
		get { return totalRuns.ToString(); }
		set { }
	}

	
	public string bestScoreText
	{
		get { return bestScore.ToString(); }
		set { }
	}

	public string bestRunText
	{
		get { return bestRun.ToString(); }
		set { }
	}

	public string pefectPlaysText
	{
		get { return pefectPlays.ToString(); }
		set { }
	}
}

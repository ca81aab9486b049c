/*
 * Holds static state that is shared across scenes and read and written directly by scripts such as
 * the track menu: profile, quality choice, track list, medals, replays and the selected ship.
 */
using UnityEngine;

public class Globals {
	
	public static string version = "0.8.0";
	
	public static string playerName = "";
	public static int profileID = -1;
	
	public static int QualityLevelNbr = -1;
	/// <summary>
	/// Setting the level also saves it to PlayerPrefs as p&lt;profileID&gt;quality once a profile
	/// is chosen; while profileID is -1 it lasts only for this run.
	/// </summary>
	public static int QLevel{
		get{return QualityLevelNbr;}
		set{
			if(profileID==-1){
				QualityLevelNbr = value;
			}else{
				QualityLevelNbr = value;
				PlayerPrefs.SetInt("p"+profileID+"quality",QualityLevelNbr);	
			}
		}
	}
	public static bool OnlineHighscores = false;
	
	public static bool saveEditorScores = false;
	
	public static int RacingVsMedal = 0;
		
	/// <summary>
	/// Index 0 is the best quality and 5 the fastest; callers clamp QLevel to 0..5 before indexing.
	/// </summary>
	public static QualityLevel[] Qlevels = {
		QualityLevel.Fantastic,
		QualityLevel.Beautiful,
		QualityLevel.Good,
		QualityLevel.Simple,
		QualityLevel.Fast,
		QualityLevel.Fastest
	};
		
	/// <summary>
	/// Entries double as scene names; the track menu maps row r, column c to index r*3+c.
	/// </summary>
	public static string[] mapNames = {
		//maps w/o shockwave
		"E1 - 8-track",
		"E2 - NaeZ",
		"E3 - Tunnelvision",
		"M1 - Slippery",
		"M2 - Afterburner",
		"M3 - Techcentric",
		"H1 - Flipped",
		"H2 - Coaster",
		"H3 - Jumpstar",
		//maps w/ shockwave
		"E4 - Jumpstyle",
		"M4 - Indigo",
		"H5 - Sideways",
		"E5 - Loopy",
		"M5 - Corky",
		"E6 - Destination",
		"M6 - Squire"
	};
	
	public static ReplayInfo[] scores;
	
	public static int CurrentLevel = 0;
	
	public static ReplayInfo CurrentReplayInfo;
	public static string CurrentReplayText;
	
	public static ReplayInfo CurrentRecordingInfo;
	public static string CurrentRecordingText;
	
	public static bool dailyTrack = false;
	
	public static bool SoundOn = true;
	
	public static bool extraSongsLoaded = false;
	
	/// <summary>
	/// One entry per track index; the menu reads 1, 2 and 3 as bronze, silver and gold.
	/// </summary>
	public static int[] medals;
	
	public static int SelectedShip = 0;
	public static int maxShips = 3;
	
	public static bool ShockWaveVersion = true;
}

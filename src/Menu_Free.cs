/*
 * Runs the main menu: Start clears the daily-track flag, starts menu music and looks up today's
 * track name by weekday. Update recenters the menu and its button column each frame, and OnGUI
 * draws from those rectangles. Start Racing and Track of the day set a pending scene, which the
 * next GUI pass loads through PlayLevel. Track of the day also selects today's level, loads a
 * ghost and sets Globals.dailyTrack, which SelectCar reads.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Globalization;
public class Menu_Free : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Globals.dailyTrack=false;
		// Outside the editor the thread uses the invariant culture, so number formatting on this
		// thread does not follow the player's locale.
		if (!Application.isEditor) Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// QualityLevel 0 is Fastest, so a game at the lowest level is raised to Fast.
		if(QualitySettings.currentLevel==0) QualitySettings.currentLevel=QualityLevel.Fast;
		MusicManager.instance.PlayMenuMusic();
		// The weekday index is 9 to 15, and the first five characters of that map entry are
		// dropped for display, so each entry needs at least five characters.
		todaysMapName=Globals.mapNames[GetTodaysTrackNumber()];
		todaysMapName=todaysMapName.Substring(5,todaysMapName.Length-5);
	}
	
	void Update(){
		menuRect=new Rect(Screen.width/2-MenuTex.width/2,Screen.height/2-MenuTex.height/2,MenuTex.width,MenuTex.height);
		// The button column is 190 wide, centred horizontally, and starts 180 below the menu's
		// top; the buttons below are stacked 40 apart.
		buttonsRect=new Rect(Screen.width/2-190/2,menuRect.y+180, 190,42);
	}
    public enum MainMenuState
    {
        Main, Options, Credits, SelectTrack, SelectOpponent
    }
	public GUIStyle style;
	public Texture2D MenuTex;
    public GUISkin skin;
    Rect menuRect;
    Rect buttonsRect;
    Rect startRect;
    bool optionsShown;

    private string LevelToLoad = string.Empty;
    private bool showLoadingScreen;

    string todaysMapName;
	bool quickrace;
	int GetTodaysTrackNumber(){
		string DotW = DateTime.Now.DayOfWeek.ToString();
		// Day names are compared as strings, so Wednesday gives 11.
		switch(DotW){
		case "Monday": return 9;
		case "Tuesday": return 10;
		case "Wednesday": return 11;
		case "Thursday": return 12;
		case "Friday": return 13;
		case "Saturday": return 14;
		case "Sunday": return 15;
		}
		return -1;
	}
    void OnGUI()
    {
       
        GUI.skin = skin;
        if (!showLoadingScreen)
        {
            GUI.DrawTexture(menuRect, MenuTex);


            if (GUI.Button(buttonsRect, new GUIContent("Start Racing", "seltrck")))
            {
                showLoadingScreen = true;
                LevelToLoad = "SelectCar";
                SoundManager.instance.PlayMouseClick();
            }
			if(GUI.Button(new Rect(buttonsRect.x,buttonsRect.y+40,buttonsRect.width,buttonsRect.height), new GUIContent("Track of the day","quickrace")))
			{
				showLoadingScreen = true;
				SoundManager.instance.PlayMouseClick();
				Globals.CurrentLevel=GetTodaysTrackNumber();
				// The ghost level is today's stored medal plus one, clamped to 1..3: medal 0 gives
				// 1, medal 2 gives 3 and medal 3 also gives 3.
				ReplayUtility.LoadMetalGhost(Mathf.Clamp(Globals.medals[Globals.CurrentLevel]+1,1,3));
				LevelToLoad = "SelectCar";
				quickrace=true;
		        Globals.dailyTrack=true;
			}
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 80, buttonsRect.width, buttonsRect.height), new GUIContent("Options", "Options")))
            {
                SoundManager.instance.PlayMouseClick();
                Application.LoadLevel("Options");

            }
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 120, buttonsRect.width, buttonsRect.height), new GUIContent("Select Profile", "selprfl")))
            {
                SoundManager.instance.PlayMouseClick();
                Application.LoadLevel("Profile");
            }
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 160, buttonsRect.width, buttonsRect.height), new GUIContent("Instructions", "Instructions")))
            {
                SoundManager.instance.PlayMouseClick();
                Application.LoadLevel("Instructions");
            }
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 200, buttonsRect.width, buttonsRect.height), new GUIContent("Quit", "Quit")))
            {
                SoundManager.instance.PlayMouseClick();
                Application.Quit();
            }
			// On repaint, GUI.tooltip holds the hovered button's tooltip string; hovering Track of
			// the day shows today's track name, and a changed tooltip is passed to SoundManager
			// with its changed flag set.
			if(Event.current.type==EventType.Repaint){ 
				if(GUI.tooltip=="quickrace"){
					GUI.Label(new Rect(buttonsRect.x-35,buttonsRect.y+65,250,buttonsRect.height),"today's track: "+todaysMapName,style);
				}
				if(SoundManager.instance.tooltipText != GUI.tooltip)
                {SoundManager.instance.tooltipchanged=true;
				SoundManager.instance.tooltipText = GUI.tooltip; 
				}}
        }
        if (showLoadingScreen)
        {

            {
                PlayLevel();
            }
        }
    }
	void PlayLevel(){
		if(quickrace){
		}
        Application.LoadLevel(LevelToLoad);
	}
}

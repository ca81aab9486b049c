/*
 * Runs the ship selection screen. Update lays out the rectangles and works out from Globals.medals
 * whether the shown ship is locked. OnGUI shows the ship's name, its stat arrows and a
 * render-texture preview, with arrows to step ships through shipSel. A selected ship leads to
 * SelectTrack_Free, or in daily-track mode straight to today's map through a streamed-loading
 * label and PlayLevel.
 */
using UnityEngine;

public class SelectCar : MonoBehaviour {

    public GUISkin skin;
    public GUIStyle style;

    public Texture2D MenuTex;
    public RenderTexture CarTex;

    public ShipSelect shipSel;

    Rect menuRect, CarRect, PropsRect, PropsArrow1Rect, PropsArrow2Rect, PropsArrow3Rect, trackImageRect, startRect, ShipNameRect, LockedReqRect;

    public Texture2D PropsTex;
    public Texture2D[] arrowTex;

    public string[] shipNames;
    public int[] topspeed;
    public int[] thrust;
    public int[] steering;
    bool locked=true;

    private string LevelToLoad = string.Empty;
    private bool showLoadingScreen;

	void Awake () {
	    // QualityLevel 0 is Fastest, so a game at the lowest level is raised to Fast.
	    if(QualitySettings.currentLevel==0) QualitySettings.currentLevel=QualityLevel.Fast;
	    MusicManager.instance.PlayMenuMusic();
	}

    void Update()
    {
        menuRect = new Rect(Screen.width / 2 - MenuTex.width / 2, Screen.height / 2 - MenuTex.height / 2, MenuTex.width, MenuTex.height);
        CarRect = new Rect(Screen.width / 2 - 740 / 2, Screen.height / 2 - 360 / 2, 740, 360);
        ShipNameRect = new Rect(menuRect.x + 170, menuRect.y + 140, 500, 40);
        LockedReqRect = new Rect(menuRect.x + 170, menuRect.y + 160, 500, 40);

        PropsRect = new Rect(menuRect.x + 440, menuRect.y + 370, PropsTex.width, PropsTex.height);
        // Arrow sizes come from arrowTex[9], so the array needs at least ten textures. Each stat
        // value is an index into this same array.
        PropsArrow1Rect = new Rect(PropsRect.x + PropsRect.width, PropsRect.y + 6, arrowTex[9].width, arrowTex[9].height);
        PropsArrow2Rect = new Rect(PropsRect.x + PropsRect.width, PropsRect.y + 24, arrowTex[9].width, arrowTex[9].height);
        PropsArrow3Rect = new Rect(PropsRect.x + PropsRect.width, PropsRect.y + 42, arrowTex[9].width, arrowTex[9].height);

		// Ship 0 is always unlocked. Ship 1 unlocks when any medal is above 1, and ship 2 when any
		// medal is above 2. For example, medals {0,2,1} unlock ship 1 but leave ship 2 locked.
		if(Globals.SelectedShip==0) locked=false;

	    if(Globals.SelectedShip==1){
			locked=true;
			foreach(int medal in Globals.medals){
				if(medal>1) locked=false;
			}
		}
	    if(Globals.SelectedShip==2){
			locked=true;
			foreach(int medal in Globals.medals){
				if(medal>2) locked=false;
			}
		}

    }
    void OnGUI()
    {
        GUI.skin = skin;
        if (!showLoadingScreen)
        {
            GUI.DrawTexture(menuRect, MenuTex);
            GUI.Label(ShipNameRect, shipNames[Globals.SelectedShip]);
			if(locked && Globals.SelectedShip==1)GUI.Label(LockedReqRect, "Get a Silver Medal to unlock");
			if(locked && Globals.SelectedShip==2)GUI.Label(LockedReqRect, "Get a Gold Medal to unlock");

            GUI.DrawTexture(PropsRect, PropsTex);
            GUI.DrawTexture(PropsArrow1Rect, arrowTex[topspeed[Globals.SelectedShip]]);
            GUI.DrawTexture(PropsArrow2Rect, arrowTex[thrust[Globals.SelectedShip]]);
            GUI.DrawTexture(PropsArrow3Rect, arrowTex[steering[Globals.SelectedShip]]);


            GUI.DrawTexture(CarRect,CarTex);
            if (GUI.Button(new Rect(menuRect.x + 148, menuRect.y + 400, 60, 40), new GUIContent("back", "bcktrcksel")))
            {
                SoundManager.instance.PlayMouseClick();
                Application.LoadLevel("Menu_Free");
            }
			// Disabling the GUI greys out the select button for a locked ship. GUI.enabled is
			// restored right after, so the back and arrow buttons stay usable.
			if(locked)GUI.enabled=false;
			if (GUI.Button(new Rect(menuRect.x + 208, menuRect.y + 400, 160, 40), new GUIContent((locked) ? "LOCKED" : "Select Ship", "selectship")))
			{
				SoundManager.instance.PlayMouseClick();
				
				// Daily-track mode skips track selection and waits for today's map to finish
				// streaming.
				if(!Globals.dailyTrack){
					Application.LoadLevel("SelectTrack_Free");
				}else{
					LevelToLoad=Globals.mapNames[Globals.CurrentLevel];
					showLoadingScreen=true;
				}
			}
			GUI.enabled=true;

            // The left arrow is hidden on the first ship, and the right arrow on ship maxShips-1.
            if (Globals.SelectedShip != 0 && GUI.Button(new Rect(menuRect.x + 98, menuRect.y + 260, 60, 40), new GUIContent("<", "lefty"), style))
            {
                shipSel.Left();
            }

            if (Globals.SelectedShip + 1 != Globals.maxShips && GUI.Button(new Rect(menuRect.x + 598, menuRect.y + 260, 60, 40), new GUIContent(">", "righty"), style))
            {
                shipSel.Right();

            }

        }
        if (showLoadingScreen)
        {
            // Stream progress 0..1 is shown as a whole percentage, so 0.456 displays as 45.
            int progress = (int)(Application.GetStreamProgressForLevel(LevelToLoad) * 100f);
            GUI.Label(new Rect(menuRect.x + menuRect.width / 2 - 60, menuRect.y + 240, 250, 40), "loading " + progress + "%");
            // The scene loads only once its streamed data is available, on the frame's one repaint
            // pass, so it is loaded once; until then the label is redrawn on each GUI pass.
            if (Event.current.type == EventType.Repaint && Application.CanStreamedLevelBeLoaded(LevelToLoad))
            {
                PlayLevel();
            }
        }
        if (Event.current.type == EventType.Repaint) { if (SoundManager.instance.tooltipText != GUI.tooltip) { SoundManager.instance.tooltipchanged = true; SoundManager.instance.tooltipText = GUI.tooltip; } }
    }
    void PlayLevel()
    {
        MusicManager.instance.PlayNextSong();
		// Quality is applied only when the race scene loads, taken from Globals.Qlevels at QLevel
		// clamped to 0..5.
		QualitySettings.currentLevel=Globals.Qlevels[Mathf.Clamp(Globals.QLevel,0,5)];
        Application.LoadLevel(LevelToLoad);
    }
   
}

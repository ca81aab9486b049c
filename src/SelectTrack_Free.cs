/*
 * Drives a track-select menu laid out as a three-by-three grid. Update keeps the layout centred
 * and works out which track the pointer is over, along with that track's preview image, lock state
 * and medal count. OnGUI draws that state and turns a click on an unlocked cell into
 * Globals.CurrentLevel. It then shows streaming progress until the chosen scene can load, and
 * PlayLevel starts it. Both callbacks share the hover fields, so OnGUI acts on whatever Update
 * last computed.
 */
using UnityEngine;

public class SelectTrack_Free : MonoBehaviour {
	
	public GUISkin skin;
	public GUIStyle style;
	
	public Texture2D MenuTex;
	public Texture2D SelectTex;
	
	Rect menuRect;
	
	int mapsInRow = 3;
	int mouseOverNumber = -1;
	
	/// <summary>
	/// Last hovered column for each row. A change reloads the preview and lock state, so that work
	/// is not repeated every frame; -1 means nothing is cached.
	/// </summary>
	int ActiveMouseOverNumber1 = -1;
	int ActiveMouseOverNumber2 = -1;
	int ActiveMouseOverNumber3 = -1;
	
	Rect trackImageRect;
	Rect startRect;
	
	/// <summary>
	/// One slot per grid row, holding the clicked column, or -1 when that row was not clicked in
	/// the current GUI event.
	/// </summary>
	int[] selectedLevel;
	
	Rect grid1Rect;
	Rect grid2Rect;
	Rect grid3Rect;
	
	public Texture2D TrackImage;
	public Texture2D LockedImage;
	public Texture2D EmptyTrackImage;
	
	Rect bronzeRect;
	
	public Texture2D gold;
	public Texture2D silver;
	public Texture2D bronze;
	
	public Texture2D LockedGold;
	public Texture2D LockedSilver;
	public Texture2D LockedBronze;
	
	/// <summary>
	/// -1 draws nothing for an empty hover, 0 draws no medals for a locked or unmedalled track, and
	/// 1 to 3 draw bronze up to gold.
	/// </summary>
	int medalsToShow;
	
	bool locked;
	int nbrTracks;
	
	bool showLoadingScreen;
	
	void Awake () {
		
		
		Globals.dailyTrack = false;
		
		// QualityLevel's zero value is its lowest level, so the menu is raised to Fast in that
		// case.
		if(QualitySettings.currentLevel == 0){
			QualitySettings.currentLevel = QualityLevel.Fast;
		}
		
		MusicManager.instance.PlayMenuMusic();
		
		selectedLevel = new int[3];
		
		selectedLevel[0] = -1;
		selectedLevel[1] = -1;
		selectedLevel[2] = -1;
		
		// The Songs scene is added on top of this one at most once per run, and only after it has
		// streamed in; otherwise a later visit tries again.
		if(!Globals.extraSongsLoaded){
			if(Application.CanStreamedLevelBeLoaded("Songs")){
				Application.LoadLevelAdditive("Songs");	
				Globals.extraSongsLoaded = true;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Rects are rebuilt every frame so the menu stays centred when the screen size changes;
		// the other offsets are fixed pixel positions inside the menu texture.
		menuRect = new Rect(Screen.width/2 - MenuTex.width/2, Screen.height/2 - MenuTex.height/2, MenuTex.width, MenuTex.height);
		trackImageRect = new Rect(menuRect.x + 425, menuRect.y+230, TrackImage.width, TrackImage.height);
	
		grid1Rect = new Rect(menuRect.x + 300, menuRect.y + 215, 88, 25);
		grid2Rect = new Rect(menuRect.x + 300, menuRect.y + 215 + 71, 88, 25);
		grid3Rect = new Rect(menuRect.x + 300, menuRect.y + 358, 88, 25);
	
		bronzeRect = new Rect(trackImageRect.x + 100, trackImageRect.y + 12, bronze.width, bronze.height);
	
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, hence
		// the flip.
		if(grid1Rect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))) {
			
			float relativeMouseX = Input.mousePosition.x - grid1Rect.x;
			// Splits the 88-pixel row into three cells: a pointer 50 px in gives floor(50 / 88 *
			// 3) = 1, the middle track.
			mouseOverNumber = (int)Mathf.Floor(relativeMouseX / grid1Rect.width * mapsInRow);
			
			if(mouseOverNumber != ActiveMouseOverNumber1) {
				
				ActiveMouseOverNumber1 = mouseOverNumber;
				locked = false;
				
				// An easy track is open only when every easy track before it has at least one
				// medal, so the first is always open.
				for(int i = 0; i < mouseOverNumber; i++){
					if(Globals.medals[i] < 1){
						locked = true;
					}
				}
				
				if(mouseOverNumber == 0){
					locked = false;
				}
				
				TrackImage = Resources.Load("Trackimages/E" + (mouseOverNumber+1)) as Texture2D;
				medalsToShow = Globals.medals[mouseOverNumber];
				
				if(locked){
					LockedImage = LockedBronze;
					medalsToShow = 0;
				}
				
				if(TrackImage == null){
					TrackImage = Resources.Load("Trackimages/0") as Texture2D;
				}
				
			}
			
		} else if(grid2Rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { 
						
			float relativeMouseX = Input.mousePosition.x - grid1Rect.x;
			mouseOverNumber = (int)Mathf.Floor(relativeMouseX / grid2Rect.width * mapsInRow);
			
			if(mouseOverNumber != ActiveMouseOverNumber2) {
				ActiveMouseOverNumber2 = mouseOverNumber;
				locked = false;
				// A medium track needs a medal on all three easy tracks and on each medium track
				// before it, so M3 checks indices 0 to 4.
				for(int i = 0; i < mapsInRow+mouseOverNumber; i++){
					if(Globals.medals[i] < 1){
						locked = true;
					}
				}
				
				TrackImage = Resources.Load("Trackimages/M" + (mouseOverNumber+1)) as Texture2D;
				medalsToShow = Globals.medals[mapsInRow+mouseOverNumber];
				
				if(locked){
					LockedImage = LockedBronze;
					medalsToShow = 0;
				}
				
				if(TrackImage == null){
					TrackImage = Resources.Load("Trackimages/0") as Texture2D;
				}
			}
		}else if(grid3Rect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))) {
			
			float relativeMouseX = Input.mousePosition.x - grid3Rect.x;
			mouseOverNumber = (int)Mathf.Floor(relativeMouseX / grid1Rect.width * mapsInRow);
			
			if(mouseOverNumber != ActiveMouseOverNumber3) {
				ActiveMouseOverNumber3 = mouseOverNumber;
				
				// Hard tracks demand a rising medal level on everything before them: H1 needs
				// bronze on indices 0 to 5, H2 silver on 0 to 6, and H3 gold on 0 to 7.
				if(mouseOverNumber == 0){
					locked = false;
					for(int i = 0; i < mapsInRow*2+mouseOverNumber; i++){
						if(Globals.medals[i] < 1){
							locked = true;
						}
					}
				}
				
				if(mouseOverNumber == 1){
					locked = false;
					for(int i = 0; i < mapsInRow*2+mouseOverNumber; i++){
						if(Globals.medals[i] < 2){
							locked = true;
						}
					}
				}
				
				if(mouseOverNumber == 2){
					locked = false;
					for(int i = 0; i < mapsInRow*2+mouseOverNumber; i++){
						if(Globals.medals[i] < 3){
							locked = true;
						}
					}
				}
							
				TrackImage = Resources.Load("Trackimages/H" + (mouseOverNumber+1)) as Texture2D;
				medalsToShow = Globals.medals[mapsInRow*2+mouseOverNumber];
				
				if(locked){
					// The lock overlay shows the medal level the hovered track demands.
					if(mouseOverNumber ==0){
						LockedImage = LockedBronze;
					}
					if(mouseOverNumber ==1){
						LockedImage = LockedSilver;
					}
					if(mouseOverNumber ==2){
						LockedImage = LockedGold;
					}
					
					medalsToShow = 0;
				}
				
				// Tracks with no preview in Resources fall back to Trackimages/0.
				if(TrackImage == null){
					TrackImage = Resources.Load("Trackimages/0") as Texture2D;
				}
			}
		} else {
			// Leaving all three rows clears the preview and every row cache, so hovering any cell
			// again reloads it.
			if(TrackImage != EmptyTrackImage){
				TrackImage = EmptyTrackImage;
				medalsToShow = -1;
				ActiveMouseOverNumber1 = -1;
				ActiveMouseOverNumber2 = -1;
				ActiveMouseOverNumber3 = -1;
				
				locked = false;
			}
		}
	}
	
	void OnGUI() {
		GUI.skin = skin;
		
		if(!showLoadingScreen){
			GUI.DrawTexture(menuRect, MenuTex); 
			
			GUI.DrawTexture(menuRect, SelectTex); 
			
			
			GUI.DrawTexture(trackImageRect, TrackImage); 
			if(locked){
			 	GUI.DrawTexture(trackImageRect, LockedImage); 
			}
			
			// Medals are drawn right to left, 20 pixels apart: a count of 2 draws bronze, then
			// silver to its left.
			for(int medal = 0; medal <= medalsToShow; medal++){
				
				if(medal == 1){
					GUI.DrawTexture(new Rect(bronzeRect.x,bronzeRect.y,bronzeRect.width, bronzeRect.height), bronze); 
				}
				if(medal == 2){
					GUI.DrawTexture(new Rect(bronzeRect.x - 20,bronzeRect.y,bronzeRect.width, bronzeRect.height), silver); 
				}
				if(medal == 3){
					GUI.DrawTexture(new Rect(bronzeRect.x - 40,bronzeRect.y,bronzeRect.width, bronzeRect.height), gold); 
				}
			}
			
			GUI.Button(startRect, "", style);
			
			int i = 0;
			
			// Passing -1 as the selection on every call means a grid returns a column only in the
			// event in which it is clicked.
			selectedLevel[0] = GUI.SelectionGrid(grid1Rect, -1 , new string[mapsInRow], mapsInRow, style);	
			selectedLevel[1] = GUI.SelectionGrid(grid2Rect, -1 ,new string[mapsInRow], mapsInRow, style);	
			selectedLevel[2] = GUI.SelectionGrid(grid3Rect, -1 ,new string[mapsInRow], mapsInRow, style);
           
            for(i = 0; i < selectedLevel.Length; i++){
				
				if(selectedLevel[i] != -1){
					
					// locked describes the hovered cell, which is the one just clicked.
					if(!locked){
						
						SoundManager.instance.PlayMouseClick();
						
						// Row times three plus column: row 1, column 1 gives 4, which is M2 -
						// Afterburner in Globals.mapNames.
						int level = i * mapsInRow + selectedLevel[i];
						Globals.CurrentLevel = level;
						
						
						
						// Requests the ghost one medal above what the player holds, kept in 1..3:
						// no medal gives 1, and gold stays at 3.
						ReplayUtility.LoadMetalGhost(Mathf.Clamp(medalsToShow + 1, 1,3));
						
						
						showLoadingScreen = true;
						
					}else{
						// A click on a locked track is dropped.
						selectedLevel[0] = -1;
						selectedLevel[1] = -1;
						selectedLevel[2] = -1;
					}
				}
			}
			
			if(GUI.Button (new Rect (menuRect.x + 198, menuRect.y + 400, 60, 40), new GUIContent("back","bcktrcksel"))){
				Application.LoadLevel("SelectCar");
			}
		}
		if (Event.current.type == EventType.Repaint)
		{
			// Checked only on the repaint pass; SoundManager is flagged whenever the tooltip
			// differs from the last one it recorded.
			if (SoundManager.instance.tooltipText != GUI.tooltip)
			{
				// The tooltip changed
				SoundManager.instance.tooltipchanged = true;
				SoundManager.instance.tooltipText = GUI.tooltip;
			}
		}
		
		if(showLoadingScreen){
			
			// The chosen scene's streaming progress, from 0 to 1, shown as a whole percentage.
			int progress = (int)(Application.GetStreamProgressForLevel(Globals.mapNames[Globals.CurrentLevel]) * 100f);
			
			GUI.Label (new Rect (menuRect.x + menuRect.width/2 - 60, menuRect.y + 240, 250, 40), "loading " + progress + "%");
			
			
			// Only the repaint pass loads, as it comes once a frame.
			if(Event.current.type == EventType.Repaint && Application.CanStreamedLevelBeLoaded(Globals.mapNames[Globals.CurrentLevel])){
				PlayLevel();	
			}

		}
	}
	
	/// <summary>
	/// Switches the music, applies the saved quality index clamped to 0..5 (an unset -1 becomes 0,
	/// Fantastic), and loads the chosen scene by name.
	/// </summary>
	void PlayLevel() {
		
		
		MusicManager.instance.PlayNextSong();
		
        QualitySettings.currentLevel = Globals.Qlevels[Mathf.Clamp(Globals.QLevel,0,5)];
		
		Application.LoadLevel(Globals.mapNames[Globals.CurrentLevel]);
	}
	
}

/*
 * Manages up to three player profiles stored in PlayerPrefs under the keys profile{i}, p{i}medals
 * and p{i}quality. Start reads every slot as existing or uncreated. OnGUI steps a slot from
 * uncreated to typing to existing, and asks for confirmation before a delete. Choosing or creating
 * a profile fills Globals with its name, index and medals, then loads Menu_Free.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Globalization;
public class Profiles : MonoBehaviour {
    public GUISkin skin;
    public GUIStyle DelStyle;
    public Texture2D MenuTex;
    public Texture2D ProfilesTex;
    public Texture2D delTex;
    Rect menuRect;
    Rect buttonsRect;
    Rect TitleRect;
    Rect startRect;
    bool showSure;
    /// <summary>
    /// Slot index awaiting the Yes/No answer; it is valid only while showSure is set.
    /// </summary>
    int deletingProfileNbr;
    /// <summary>
    /// Set while a name is being typed. It hides the Create and existing-profile buttons, so only
    /// one slot can be in the typing state.
    /// </summary>
    bool typingName;
    enum ProfileState {uncreated,typing,existing};

    ProfileState[] state;
    string[] profileName;

    int maxProfiles=3;
    /// <summary>
    /// Vertical distance between slot rows: row i sits at buttonsRect.y + i*60.
    /// </summary>
    int btnSpacing=60;

	// Use this for initialization
	void Start () {
	   profileName=new string[maxProfiles];
        state=new ProfileState[maxProfiles];

        for(int j=0; j<maxProfiles;j++){

			if(PlayerPrefs.HasKey("profile"+j)){
				state[j]=ProfileState.existing;
				profileName[j]=PlayerPrefs.GetString("profile"+j);
			}else{
				state[j]=ProfileState.uncreated;
				profileName[j]=string.Empty;
			}
        }
		if(!Application.isEditor) Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		MusicManager.instance.PlayMenuMusic();
	}
	void Update () {
        menuRect = new Rect(Screen.width / 2 - MenuTex.width / 2, Screen.height / 2 - MenuTex.height / 2, MenuTex.width, MenuTex.height);
        TitleRect = new Rect(menuRect.x + 216, menuRect.y + 150, ProfilesTex.width, ProfilesTex.height);
        buttonsRect = new Rect(menuRect.x + 250, menuRect.y + 230, 190, 42);
	
	}
	void OnGUI () {
        GUI.skin = skin;
        GUI.DrawTexture(menuRect, MenuTex);
        if (showSure)
        {
            GUI.Label(new Rect(buttonsRect.x-80, buttonsRect.y, 380, 40), "Are you sure you want to delete: " + profileName[deletingProfileNbr]);
            // Yes removes all three keys for the slot and sets it back to uncreated, so it shows
            // Create New again.
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 1 * btnSpacing, 180, 40), new GUIContent("Yes", "Yes"))) { SoundManager.instance.PlayMouseClick(); PlayerPrefs.DeleteKey("p" + deletingProfileNbr + "medals"); PlayerPrefs.DeleteKey("profile" + deletingProfileNbr); PlayerPrefs.DeleteKey("p" + deletingProfileNbr + "quality"); state[deletingProfileNbr] = ProfileState.uncreated; profileName[deletingProfileNbr] = string.Empty;showSure=false; }
            if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + 2 * btnSpacing, 180, 40), new GUIContent("No, Cancel", "No, Cancel"))) { SoundManager.instance.PlayMouseClick(); showSure=false; }
        }
        else
        {
            GUI.DrawTexture(TitleRect, ProfilesTex);
            for (int i = 0; i < maxProfiles; i++)
            {

                if (state[i] == ProfileState.uncreated && !typingName && GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + i * btnSpacing, 180, 40), new GUIContent("- Create New -", "newprfl" + i)))
                {
                    state[i] = ProfileState.typing;
                    typingName = true;

                }
                if (state[i] == ProfileState.typing)
                {
                    GUI.SetNextControlName("ProfileTextField");
                    // The field is always drawn on the first row, whatever the slot, and it takes
                    // at most 19 characters. Naming and focusing the field each pass keeps typing
                    // directed into it.
                    profileName[i] = GUI.TextField(new Rect(buttonsRect.x, buttonsRect.y, 180, 40), profileName[i], 19);
                    GUI.FocusControl("ProfileTextField");

                    GUI.Label(new Rect(buttonsRect.x - 110, buttonsRect.y + 40, 580, 40), "Type in your name. Press Enter to confirm");
                    // Enter or OK commits the name and saves the current Globals.QLevel as this
                    // profile's quality. Because the state is then existing, later GUI passes in
                    // the same frame skip this block.
                    if (Input.GetKeyDown(KeyCode.Return) || GUI.Button(new Rect(buttonsRect.x + 250, buttonsRect.y, 40, 40), new GUIContent("OK", "oki")))
                    {
                        state[i] = ProfileState.existing;
                        typingName = false;
						PlayerPrefs.SetString("profile" + i, profileName[i]);
					PlayerPrefs.SetInt("p"+i+"quality",Globals.QLevel);
                        SoundManager.instance.PlayMouseClick();
                        Globals.playerName = profileName[i];
                        Globals.profileID = i;

                         // Medals are read from p{i}medals, passing 0 and the map count to
                         // ArrayPrefs.
                         Globals.medals = ArrayPrefs.GetIntArray("p" + Globals.profileID + "medals", 0, Globals.mapNames.Length);
                        Application.LoadLevel("Menu_Free");
                    }
                }

                if (state[i] == ProfileState.existing && !typingName)
                {
                    if (GUI.Button(new Rect(buttonsRect.x, buttonsRect.y + i * btnSpacing, 180, 40), new GUIContent(profileName[i], "prflbtn" + i)))
                    {
                        SoundManager.instance.PlayMouseClick();
                        Globals.playerName = profileName[i];
                        Globals.profileID = i;
                        // The stored quality goes into Globals.QualityLevelNbr, with -1 when the
                        // profile has none.
                        Globals.QualityLevelNbr = PlayerPrefs.GetInt("p" + i + "quality", -1);

                        Globals.medals = ArrayPrefs.GetIntArray("p" + Globals.profileID + "medals", 0, Globals.mapNames.Length);
                        Application.LoadLevel("Menu_Free");

                    }
                    if (GUI.Button(new Rect(buttonsRect.x + 200, buttonsRect.y + i * btnSpacing, delTex.width, delTex.height), new GUIContent(string.Empty, "del"), DelStyle))
                    {
                        SoundManager.instance.PlayMouseClick();
                        showSure = true; deletingProfileNbr = i;
                    }
                }

            }
        }
        if (Event.current.type == EventType.Repaint) { if (SoundManager.instance.tooltipText != GUI.tooltip) { SoundManager.instance.tooltipchanged = true; SoundManager.instance.tooltipText = GUI.tooltip; } }
	}
}

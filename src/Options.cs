/*
 * Runs the options screen, with six radio-style quality toggles writing Globals.QLevel and two
 * sound toggles writing Globals.SoundOn. Update lays out all rectangles relative to the centred
 * menu texture, and OK returns to Menu_Free.
 */
using UnityEngine;

public class Options : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The clamp keeps a stored level outside 0..5 from indexing past the six toggles.
		toggles[Mathf.Clamp(Globals.QLevel,0,5)]=true;
		MusicManager.instance.PlayMenuMusic();
	}
    public GUISkin skin;
    public Texture2D MenuTex,OptionsTex;
    Rect menuRect,optionsRect,togglesRect,togglesRectSound,OkButtonRect;
    bool[] toggles = new bool[6];
    void Update()
    {
        menuRect = new Rect(Screen.width / 2 - MenuTex.width / 2, Screen.height / 2 - MenuTex.height / 2, MenuTex.width, MenuTex.height);
        optionsRect = new Rect(menuRect.x + 190, menuRect.y + 180, OptionsTex.width, OptionsTex.height);
        togglesRect = new Rect(optionsRect.x + 12, optionsRect.y + 40, 12, 12);
        togglesRectSound = new Rect(optionsRect.x + 232, optionsRect.y + 40, 12, 12);
        OkButtonRect = new Rect(optionsRect.x+220, optionsRect.y + 200, 112, 40);
    }
    void SwitchSound(bool play)
    {
        MusicManager m = (MusicManager)FindObjectOfType(typeof(MusicManager));
        // Music and sound effects are muted or restored together by setting each AudioSource
        // volume to 0 or 1.
        m.audio.volume = play ? 1 : 0;
        SoundManager s = (SoundManager)FindObjectOfType(typeof(SoundManager));
        s.audio.volume = play ? 1 : 0;
    }
    void OnGUI()
    {
        GUI.skin = skin;
        GUI.DrawTexture(menuRect, MenuTex);
        GUI.DrawTexture(optionsRect, OptionsTex);
        int i = 0;
        bool soundon;
        foreach (bool toggle in toggles)
        {
            // GUI.Toggle returns true for a checked box, so the checked row reselects itself on
            // each pass. A click on an unchecked row clears the others and marks it. A click on a
            // checked row returns false, and that row remains selected.
            if (GUI.Toggle(new Rect(togglesRect.x, togglesRect.y + i * 22, togglesRect.width, togglesRect.height), toggle, "                 "))
            {
				for(int j=0;j<toggles.Length;j++){
					toggles[j]=false;
				}
                toggles[i]=true;
				Globals.QLevel=i;
            }
            i++;
        }
        for (i = 0; i < 2; i++)
        {
            soundon = Globals.SoundOn;
            // Row 0 shows SoundOn and row 1 shows its inverse, so exactly one sound box is
            // checked. The checked one reapplies its setting on each GUI pass.
            if (i == 1) soundon = !Globals.SoundOn;
            if (GUI.Toggle(new Rect(togglesRectSound.x, togglesRectSound.y + i * 22, togglesRectSound.width, togglesRectSound.height), soundon, "                 "))
            {
                if (i == 0) Globals.SoundOn = true; if (i == 1) Globals.SoundOn = false;
                SwitchSound(Globals.SoundOn);

            }

        }
        if (GUI.Button(OkButtonRect, new GUIContent("OK", "OK")))
        {
            SoundManager.instance.PlayMouseClick();
            Application.LoadLevel("Menu_Free");
        }
        if (Event.current.type == EventType.Repaint) { if (SoundManager.instance.tooltipText != GUI.tooltip) { SoundManager.instance.tooltipchanged = true; SoundManager.instance.tooltipText = GUI.tooltip; } }
    }
}

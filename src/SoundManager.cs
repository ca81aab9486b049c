using UnityEngine;

/// <summary>
/// Plays the interface sounds through its own audio source, so Options mutes it by volume. The
/// screens set tooltipText and tooltipchanged; a change to a non-empty tooltip plays the hover
/// sound once. One instance lives across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip mouseClick;
	public AudioClip speedBoost;
	public AudioClip hover;

	public string tooltipText = "";
	public bool tooltipchanged = false;

	void Awake () {
		if(instance && instance != this){
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update () {
		if(tooltipchanged){
			if(tooltipText != "") audio.PlayOneShot(hover);
			tooltipchanged = false;
		}
	}

	public void PlayMouseClick(){
		audio.PlayOneShot(mouseClick);
	}

	public void PlaySpeedBoost(){
		audio.PlayOneShot(speedBoost);
	}
}

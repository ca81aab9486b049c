using UnityEngine;

/// <summary>
/// Plays the menu music and the race songs through its own audio source, so Options mutes it by
/// volume. One instance lives across scene loads.
/// </summary>
public class MusicManager : MonoBehaviour {

	public static MusicManager instance;

	public AudioClip menuMusic;
	public AudioClip[] songs;
	int song = -1;

	// A second one, made when the first scene loads again, gives way to the first.
	void Awake () {
		if(instance && instance != this){
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlayMenuMusic(){
		if(audio.clip == menuMusic && audio.isPlaying) return;
		audio.clip = menuMusic;
		audio.Play();
	}

	public void PlayNextSong(){
		song = (song + 1) % songs.Length;
		audio.clip = songs[song];
		audio.Play();
	}
}

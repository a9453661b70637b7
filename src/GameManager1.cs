using UnityEngine;

/// <summary>
/// The sound manager: clicks, head shots and music, each only while its setting is not muted.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameManager1 : MonoBehaviour {

	public static bool make_weapon_selection = false;
	public static bool isMusicMute;
	public static bool isSoundMute;

	public AudioClip click_sound;
	public AudioClip head_shot_sound;
	public AudioClip[] musics;

	void Awake () {
		isMusicMute = PlayerPrefs.GetString ("Music") == "yes";
		isSoundMute = PlayerPrefs.GetString ("Sound") == "yes";
	}

	void Click () {
		play_sound (click_sound);
	}

	void play_head_shot () {
		play_sound (head_shot_sound);
	}

	void play_sound (AudioClip clip) {
		if (!isSoundMute)
			GetComponent<AudioSource> ().PlayOneShot (clip);
	}

	// Music numbers start at 1: change_music(2) plays the second track.
	void change_music (int music_no) {
		if (isMusicMute)
			return;
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = musics [music_no - 1];
		source.Play ();
	}
}

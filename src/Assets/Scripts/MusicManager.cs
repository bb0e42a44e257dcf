/*
 * Keeps one audio player alive across scene loads: the first instance registers itself in Awake,
 * any later copy destroys its own game object, and GetInstance returns null until then. Looping
 * theme music obeys PersistentManager.MUSIC_ENABLED and one-shot effects on the same AudioSource
 * obey SOUND_ENABLED; PlayMusic with onlySetup assigns and loops the theme without starting it.
 */
using System;
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	public enum MenuSoundType {
		WHIP
	}

	private static MusicManager instance;
	
	private AudioSource audioSource;
	
	public AudioClip whip;
	public AudioClip gameTheme;
	

	
	public static MusicManager GetInstance() {
		return instance;
	}
	
	private void Awake() {
		if (instance != null) {
			GameObject.Destroy(gameObject);
			return;
		}
		GameObject.DontDestroyOnLoad(gameObject);
		instance = this;
		
		audioSource = GetComponent<AudioSource>();
	}
	
	public void PlayMusic(bool onlySetup) {
		AudioClip clip = audioSource.clip;
		if (clip != null) {
			if (clip.name == "game_theme") {
				if (!audioSource.isPlaying) {
					audioSource.loop = true;
					if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
						audioSource.Play();
					}
				}
			}		
		} else {
			audioSource.clip = this.gameTheme;
			audioSource.loop = true;
			if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
				audioSource.Play();
			}
		}
	}
	
	public void StopMusic() {
		if (audioSource.isPlaying) {
			audioSource.Stop();
		}
	}
	
	public void PauseMusic() {
		if (audioSource.isPlaying) {
			audioSource.Pause();
		}
	}
	
	public void ResumeMusic() {
		if (PersistentManager.MUSIC_ENABLED && !audioSource.isPlaying) {
				audioSource.Play();
		}
	}

	public void PlayMenuSound(MenuSoundType soundType, float volume) {
		if (!PersistentManager.SOUND_ENABLED)
			return;
		
		AudioClip clip = null;
		if (soundType == MenuSoundType.WHIP) {
			clip = whip;
		}
		
		if (clip == null) {
			Debug.Log("[" + soundType + "] clip is null - wont play !!");
			return;
		}
			
		audioSource.PlayOneShot(clip, volume);
	}
	
	public void PlayIngameSound(AudioClip audioClip, float volume) {
		if (!PersistentManager.SOUND_ENABLED)
			return;
		
		// Any clip whose name starts with clank plays at half volume whatever the caller passes,
		// so ComboManager's 1f never applies.
		if (audioClip.name.StartsWith("clank")) {
			volume = 0.5f;
		}
		
		audioSource.PlayOneShot(audioClip, volume);
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
}

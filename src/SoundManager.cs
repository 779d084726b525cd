using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. A GameObject "SoundManager", made on first use (and again if a
/// scene reset destroyed it), holds one AudioSource per sound name plus the looping music.
/// UIOptions.Load applies the saved soundActive/musicActive flags through enable/disable.
/// </summary>
public static class SoundManager {

	static bool soundActive = true;
	static bool musicActive = true;

	static GameObject holder;
	static AudioSource music;
	static Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	public static void playSound(string name) {
		if (!soundActive) {
			return;
		}
		getSource(name).Play();
	}

	public static void stopSound(string name) {
		getSource(name).Stop();
	}

	public static void enableSound() {
		soundActive = true;
	}

	public static void disableSound() {
		soundActive = false;
	}

	public static void enableMusic() {
		musicActive = true;
		applyMusic();
	}

	public static void disableMusic() {
		musicActive = false;
		applyMusic();
	}

	static void applyMusic() {
		getHolder();
		music.mute = !musicActive;
		if (!music.isPlaying) {
			music.Play();
		}
	}

	static AudioSource getSource(string name) {
		getHolder();
		AudioSource source;
		if (!sources.TryGetValue(name, out source)) {
			GameObject go = new GameObject(name);
			go.transform.SetParent(holder.transform);
			source = go.AddComponent<AudioSource>();
			sources.Add(name, source);
		}
		return source;
	}

	static void getHolder() {
		// Unity's == null: true once a scene reset has destroyed the object.
		if (holder == null) {
			holder = new GameObject("SoundManager");
			sources.Clear();
			GameObject musicObject = new GameObject("music");
			musicObject.transform.SetParent(holder.transform);
			music = musicObject.AddComponent<AudioSource>();
			music.loop = true;
		}
	}
}

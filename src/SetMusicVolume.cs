/*
 * Scales the AudioSource volume by the saved music volume preference, which defaults to 1, once at
 * Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class SetMusicVolume : MonoBehaviour {
	public bool radio;

	public virtual void Awake() {
		audio.volume = audio.volume * PlayerPrefs.GetFloat("_audioMusic", 1f);
		// With radio effects off, the radio plays as flat 2D sound with effects bypassed.
		if (radio && !GameSettings.audioRadioEffects) {
			audio.panLevel = 0f;
			audio.bypassEffects = true;
			audio.minDistance = 100f;
			audio.maxDistance = 101f;
		}
	}
}

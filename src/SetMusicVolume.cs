using System;
using UnityEngine;

[Serializable]
public class SetMusicVolume : MonoBehaviour {
	public bool radio;

	public virtual void Awake() {
		// Scales the inspector volume by the saved music volume, default 1.
		audio.volume = audio.volume * PlayerPrefs.GetFloat("_audioMusic", (float)1);
		// Radio without effects plays flat: no panning, no filters.
		if (radio && !GameSettings.audioRadioEffects) {
			audio.panLevel = (float)0;
			audio.bypassEffects = true;
			audio.minDistance = (float)100;
			audio.maxDistance = (float)101;
		}
	}
}

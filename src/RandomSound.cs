/*
 * Plays a randomly chosen clip from sfxlist on the attached AudioSource, with its pitch randomised
 * between 0.9 and 1.1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RandomSound : MonoBehaviour {
	public AudioClip[] sfxlist;

	public virtual void PlayRandom() {
		audio.clip = sfxlist[UnityEngine.Random.Range(0, sfxlist.Length)];
		audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		if (audio.clip) {
			audio.Play();
		}
	}
}

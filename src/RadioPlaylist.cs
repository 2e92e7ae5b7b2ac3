/*
 * Radio singleton reached through Get; IsOn reports whether this object's AudioSource plays.
 */
using System;
using UnityEngine;

[Serializable]
public class RadioPlaylist : MonoBehaviour {
	private static RadioPlaylist instance;

	public static RadioPlaylist Get() {
		return instance;
	}

	public virtual void Awake() {
		instance = this;
	}

	public virtual bool IsOn() {
		return audio.isPlaying;
	}
}

/*
 * Sets the real-time shadow distance from the graphics preset on Start and sets it back to zero on
 * destroy.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingsSetter : MonoBehaviour {
	public bool enableRealTimeShadow;

	public virtual void Start() {
		if (enableRealTimeShadow) {
			// For example, preset 3 gives a shadow distance of 99.
			QualitySettings.shadowDistance = GameSettings.gfxPreset * 33;
		}
	}

	public virtual void OnDestroy() {
		if (enableRealTimeShadow) {
			QualitySettings.shadowDistance = 0f;
		}
	}
}

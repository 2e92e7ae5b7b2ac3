/*
 * Static settings that any script reads without an instance.
 */
using System;

[Serializable]
public class GameSettings {
	// 0 (lowest) to 3 (highest).
	public static int gfxPreset = 3;

	public static bool audioRadioEffects = true;
}

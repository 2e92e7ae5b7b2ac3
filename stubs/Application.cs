// Stand-in for the Unity engine's application, settings, resources and audio (UnityEngine):
// values that the host sets, and sources that only keep what they are told.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application {
		public static string loadedLevelName = "";

		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo {
		public static bool supportsRenderTextures = true;
	}

	public static class QualitySettings {
		public static float shadowDistance = 150;
	}

	public static class PlayerPrefs {
		private static Dictionary<string, float> floats = new Dictionary<string, float>();

		public static float GetFloat(string key, float defaultValue) {
			float value;
			return floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			floats[key] = value;
		}
	}

	/// <summary>
	/// Loads from the Resources folder that ships with the game's code, by the file's extension.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string file in Directory.GetFiles(folder, path + ".*")) {
				if (Path.GetExtension(file) == ".cubemap") {
					return new Cubemap { name = path };
				}
			}
			return null;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public float pitch = 1, volume = 1, panLevel = 1, minDistance = 1, maxDistance = 500;

		public bool bypassEffects;

		public bool isPlaying;

		public void Play() {
			isPlaying = clip;
		}
	}
}

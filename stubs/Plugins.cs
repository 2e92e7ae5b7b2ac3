// Stand-ins for the outside plug-ins that the scripts call: the UI kit's UILabel, UITexture and
// Localization, the image effects TiltShift and DepthOfField34, and CameraFade. They keep what they
// are given; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}

public class Localization {
	public static Localization instance = new Localization();

	public string currentLanguage = "English";
}

public class TiltShift : MonoBehaviour {
	public float focalPoint = 10;
}

public class DepthOfField34 : MonoBehaviour {
	public float focalPoint = 10;
}

/// <summary>
/// Moves the colour laid over the screen to the one asked for, frame by frame.
/// </summary>
public class CameraFade : MonoBehaviour {
	public Color currentScreenOverlayColor = new Color(0, 0, 0, 1);

	private Color target;

	private float timeLeft;

	public void StartFade(Color newScreenOverlayColor, float seconds) {
		target = newScreenOverlayColor;
		timeLeft = seconds;
	}

	public void Update() {
		if (timeLeft > 0) {
			currentScreenOverlayColor = Color.Lerp(currentScreenOverlayColor, target, Time.deltaTime / timeLeft);
			timeLeft -= Time.deltaTime;
		}
	}
}

/*
 * Saves one PNG per camera when P or O is pressed. O renders each camera offscreen at 4096x2304. P
 * reads the current screen at its own resolution, so every camera gets the same image.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.IO;

[Serializable]
public class ScreenshotTakerPro : MonoBehaviour {
	public virtual void Update() {
		if (Input.GetKeyDown("p") || Input.GetKeyDown("o")) {
			bool _16x9 = Input.GetKeyDown("o");
			int width = 4096;
			int height = 2304;
			if (!_16x9) {
				width = UnityEngine.Screen.width;
				height = UnityEngine.Screen.height;
			}
			Camera[] cameras = (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera));
			int n = 1;
			UnityScript.Lang.Array _cameras = (UnityScript.Lang.Array)cameras;
			// Each camera whose depth is not greater than the one currently at the front is moved
			// to the front. The following RemoveAt(i + 1) deletes its old slot, which has shifted
			// up by one.
			for (int i = 0; i < _cameras.length; i++) {
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(_cameras[i], "depth"), UnityRuntimeServices.GetProperty(_cameras[0], "depth")))) {
					_cameras.Unshift(_cameras[i]);
					_cameras.RemoveAt(i + 1);
				}
			}
			cameras = (Camera[])_cameras.ToBuiltin(typeof(Camera));
			for (int j = 0; j < cameras.Length; j++) {
				RenderTexture rt = null;
				// The camera's own target texture is saved and restored after capture, so
				// offscreen rendering does not redirect it for good.
				RenderTexture ownTexture = cameras[j].targetTexture;
				if (_16x9) {
					rt = new RenderTexture(width, height, 24, RenderTextureFormat.RGB565);
					cameras[j].targetTexture = rt;
					cameras[j].Render();
				}
				Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
				if (_16x9) {
					RenderTexture.active = rt;
				}
				// ReadPixels copies from the active render texture: the offscreen one in O mode,
				// otherwise the screen.
				screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
				if (_16x9) {
					RenderTexture.active = null;
				}
				cameras[j].targetTexture = ownTexture;
				if (_16x9) {
					UnityEngine.Object.Destroy(rt);
				}
				byte[] bytes = screenShot.EncodeToPNG();
				if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
					// In the editor, files go into a screenshots folder inside Assets. In a build,
					// they go one level above the data folder. The timestamp plus the counter n
					// keep names distinct for cameras captured in the same second.
					System.IO.File.WriteAllBytes(Application.dataPath + "/screenshots/screen" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + " " + n + ".png", bytes);
				} else {
					System.IO.File.WriteAllBytes(Application.dataPath +  "/../screenshots/screen" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + " " + n + ".png", bytes);
				}
				n += 1;
				UnityEngine.Object.DestroyImmediate(screenShot);
			}
		}
	}
}

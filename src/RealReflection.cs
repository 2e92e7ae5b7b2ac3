/*
 * Renders the surroundings into a cube render texture from a hidden camera at the object's
 * position and binds it as "_Cube" on the object's materials, its direct children's materials when
 * deep is set, and on the alsoSetOn objects. The camera and texture are created lazily in
 * UpdateCubemap. Materials are bound only when the texture is created, and LateUpdate then
 * re-renders one face or all six each frame. If a render fails, SwitchToStaticCubemaps binds a
 * preloaded cubemap chosen by scene name, destroys the camera and texture, and stops further
 * rendering.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RealReflection : MonoBehaviour {
	public GameObject[] alsoSetOn = new GameObject[0];

	/// <summary>
	/// Recomputed in Start from the graphics preset. It must be set before the first UpdateCubemap
	/// creates the texture.
	/// </summary>
	private int cubemapSize = 512;

	public bool oneFacePerFrame = true;

	public Vector3 targetOffset = Vector3.zero;

	public bool deep = true;

	public bool m_VertexLit = true;

	private Camera cam;

	private RenderTexture rtex;

	private bool fallback;

	public virtual void Start() {
		if (!enabled) {
			return;
		}
		// Preset 0 gives 128, 1 gives 170, 2 gives 256 and 3 gives 512. The 170 case is why the
		// texture is forced to a power of two below.
		cubemapSize = 512 / (4 - GameSettings.gfxPreset);
		// 63 sets all six face bits, so the first render fills the whole cubemap.
		UpdateCubemap(63);
	}

	public virtual void SwitchToStaticCubemaps() {
		UnityEngine.Debug.Log("Switching to static cubemaps");
		fallback = true;
		Cubemap staticCubemap = null;
		// A scene not listed here leaves staticCubemap null, and that null is what gets assigned
		// to the materials.
		switch (Application.loadedLevelName) {
		case "garaz1":
			staticCubemap = (Cubemap)Resources.Load("garage1_cubemap");
			break;
		case "garaz2":
			staticCubemap = (Cubemap)Resources.Load("garage2_cubemap");
			break;
		case "garaz3":
			staticCubemap = (Cubemap)Resources.Load("garage3_cubemap");
			break;
		case "plac1":
			staticCubemap = (Cubemap)Resources.Load("plac1_cubemap");
			break;
		}
		// Deep mode only visits direct children and skips the object's own renderer. Children
		// without a renderer are skipped.
		if (deep) {
			IEnumerator e = UnityRuntimeServices.GetEnumerator(transform);
			while (e.MoveNext()) {
				object o = e.Current;
				Transform m_transform = o is Transform ? (Transform)o : (Transform)RuntimeServices.Coerce(o, typeof(Transform));
				Material[] materials;
				if (!m_transform.renderer) {
					continue;
				}
				for (int j = 0, J = (materials = m_transform.renderer.materials).Length; j < J; j++) {
					materials[j].SetTexture("_Cube", staticCubemap);
				}
			}
		} else {
			Material[] materials;
			for (int j = 0, J = (materials = renderer.materials).Length; j < J; j++) {
				materials[j].SetTexture("_Cube", staticCubemap);
			}
		}
		Material[] otherMaterials;
		for (int j = 0, J = alsoSetOn.Length; j < J; j++) {
			for (int k = 0, K = (otherMaterials = alsoSetOn[j].renderer.materials).Length; k < K; k++) {
				otherMaterials[k].SetTexture("_Cube", staticCubemap);
			}
		}
		if (cam) {
			// Setting fallback first stops LateUpdate, so UpdateCubemap is never called again to
			// recreate these objects.
			UnityEngine.Object.DestroyImmediate(cam.gameObject);
		}
		UnityEngine.Object.DestroyImmediate(rtex);
	}

	public virtual void LateUpdate() {
		if (fallback) {
			return;
		}
		if (oneFacePerFrame) {
			// Cycles through faces 0 to 5, so each face is refreshed every sixth frame. For
			// example, frame 14 renders face 2 with mask 4.
			int faceToRender = Time.frameCount % 6;
			int faceMask = 1 << faceToRender;
			UpdateCubemap(faceMask);
		} else {
			UpdateCubemap(63);
		}
	}

	/// <summary>
	/// faceMask is a bit per cube face, as passed to Camera.RenderToCubemap.
	/// </summary>
	public virtual void UpdateCubemap(int faceMask) {
		if (!cam) {
			// create temporary camera for rendering
			GameObject go = new GameObject("CubemapCamera", typeof(Camera));
			go.transform.position = transform.position + targetOffset;
			go.transform.rotation = Quaternion.identity;
			cam = go.camera;
			// never render the object reflecting itself
			cam.cullingMask = ~(1 << gameObject.layer | 1 << 11 | 1 << 14 | 1 << 21 | 1 << 16 | 1 << 17 | 1 << 23 | 1 << 26);
			cam.farClipPlane = 50;
			cam.clearFlags = UnityEngine.Camera.main.clearFlags;
			cam.backgroundColor = UnityEngine.Camera.main.backgroundColor;
			if (m_VertexLit) {
				cam.renderingPath = RenderingPath.VertexLit;
			}
			// updated manually when we need it
			cam.enabled = false;
		}
		if (!rtex) {
			rtex = new RenderTexture(cubemapSize, cubemapSize, 16);
			// make sure it's power of two in case cubemap
			// size is not a power of two
			rtex.isPowerOfTwo = true;
			rtex.isCubemap = true;
			// Mipmaps are enabled on every platform except the macOS player.
			if (Application.platform != RuntimePlatform.OSXPlayer) {
				rtex.useMipMap = true;
			}
			// Materials are bound only when the texture is created. Objects added later, or
			// materials changed after that, do not pick it up.
			if (deep) {
				IEnumerator e = UnityRuntimeServices.GetEnumerator(transform);
				while (e.MoveNext()) {
					object o = e.Current;
					Transform m_transform = o is Transform ? (Transform)o : (Transform)RuntimeServices.Coerce(o, typeof(Transform));
					Material[] materials;
					if (!m_transform.renderer) {
						continue;
					}
					for (int j = 0, J = (materials = m_transform.renderer.materials).Length; j < J; j++) {
						materials[j].SetTexture("_Cube", rtex);
					}
				}
			} else {
				Material[] materials;
				for (int j = 0, J = (materials = renderer.materials).Length; j < J; j++) {
					materials[j].SetTexture("_Cube", rtex);
				}
			}
			Material[] otherMaterials;
			for (int j = 0, J = alsoSetOn.Length; j < J; j++) {
				for (int k = 0, K = (otherMaterials = alsoSetOn[j].renderer.materials).Length; k < K; k++) {
					otherMaterials[k].SetTexture("_Cube", rtex);
				}
			}
		}
		// The camera is moved on every call, so the reflection follows the object as it moves.
		cam.transform.position = transform.position + targetOffset;
		// A false result means the cubemap render is not supported, so the component falls back to
		// static cubemaps for good.
		if (!cam.RenderToCubemap(rtex, faceMask)) {
			SwitchToStaticCubemaps();
		}
	}

	public virtual void OnDisable() {
		if (cam) {
			UnityEngine.Object.DestroyImmediate(cam.gameObject);
		}
		// Once both are destroyed, they test as missing, so if the component is enabled again the
		// next UpdateCubemap recreates them and rebinds the materials.
		UnityEngine.Object.DestroyImmediate(rtex);
	}
}

// Stand-in for the Unity engine's cameras, textures and materials (UnityEngine). There is no
// renderer: a camera only clears its target texture to its background colour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using StbImageWriteSharp;

namespace UnityEngine {
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }

	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, RGB565 = 4 }

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public float depth;

		public int cullingMask = -1;

		public float farClipPlane = 1000;

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public Color backgroundColor;

		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		public RenderTexture targetTexture;

		public static Camera main {
			get { return Array.Find((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float half = MathF.Tan(fieldOfView * MathF.PI / 360);
			float x = (position.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2 - 1) * half;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		/// <summary>
		/// Only clears the target texture to backgroundColor. Unity draws the scene into it, or to
		/// the screen when there is no target, which this stub leaves untouched.
		/// </summary>
		public void Render() {
			if (targetTexture) {
				targetTexture.Fill(backgroundColor);
			}
		}

		/// <summary>
		/// Ignores faceMask and fills the whole texture with backgroundColor, where Unity renders
		/// the scene into the faces in the mask.
		/// </summary>
		public bool RenderToCubemap(RenderTexture cubemap, int faceMask) {
			if (!SystemInfo.supportsRenderTextures || !cubemap.isCubemap) {
				return false;
			}
			cubemap.Fill(backgroundColor);
			return true;
		}
	}

	public class Texture : Object {
		public int width, height;

		private byte[] data;

		// RGBA, four bytes a pixel, row by row.
		public byte[] pixels { get { return data ?? (data = new byte[width * height * 4]); } }

		internal void Fill(Color c) {
			byte[] rgba = { (byte)(Mathf.Clamp(c.r, 0, 1) * 255), (byte)(Mathf.Clamp(c.g, 0, 1) * 255), (byte)(Mathf.Clamp(c.b, 0, 1) * 255), (byte)(Mathf.Clamp(c.a, 0, 1) * 255) };
			MemoryMarshal.Cast<byte, uint>(pixels.AsSpan()).Fill(BitConverter.ToUInt32(rgba));
		}
	}

	public class Cubemap : Texture {
	}

	public class Texture2D : Texture {
		/// <summary>
		/// Format and mipmap are ignored here; pixels are always four bytes of RGBA.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		// From RenderTexture.active, else from the screen, which stays blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			RenderTexture from = RenderTexture.active;
			for (int row = 0; row < (int)source.height; row++) {
				int to = ((destY + row) * width + destX) * 4;
				if (from) {
					Array.Copy(from.pixels, (((int)source.y + row) * from.width + (int)source.x) * 4, pixels, to, (int)source.width * 4);
				} else {
					Array.Clear(pixels, to, (int)source.width * 4);
				}
			}
		}

		public byte[] EncodeToPNG() {
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;

		public int depth;

		public RenderTextureFormat format;

		public bool isPowerOfTwo, isCubemap, useMipMap;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.ARGB32) {
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}
	}

	public class Material : Object {
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture) {
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName) {
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	public class Renderer : Component {
		public Material[] materials = new Material[0];
	}
}

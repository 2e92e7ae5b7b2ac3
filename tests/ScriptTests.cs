/*
 * These tests cover the scene's smaller scripts: real-time reflection cubemaps, screenshots,
 * random sounds, rotation and shaking, the localized logo, music volume and shadow settings. Each
 * test starts from a built scene with mission 3 set, changes static settings (GameSettings,
 * SystemInfo, Localization, PlayerPrefs, Application.dataPath) or components, steps frames and
 * checks textures, files or values. Unlike RaycastTests, the constructor does not step. A test
 * that changes SystemInfo or GameSettings.audioRadioEffects sets the flag back before it ends.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests {
	private Scene s = Scene.Build();

	public ScriptTests() {
		s.game.mission = 3;
	}

	/// <summary>
	/// Reads the "_Cube" texture of the first material on the named object's renderer. It is null
	/// where no cubemap was set.
	/// </summary>
	private static Texture Cube(string name) {
		return GameObject.Find(name).renderer.materials[0].GetTexture("_Cube");
	}

	[Fact]
	public void RealReflectionPutsALiveCubemapSizedByThePresetOnTheChildrenAndFreesItOnDisable() {
		GameSettings.gfxPreset = 2;
		s.reflection.alsoSetOn = new GameObject[] { GameObject.Find("Wheel") };
		GameObject.Find("Wheel").renderer.materials = new Material[] { new Material() };
		Engine.Step();
		RenderTexture live = (RenderTexture)Cube("Body");
		Assert.True(live.isCubemap);
		// A gfxPreset of 2 sizes the live cubemap at 256, and the same texture object is shared by
		// Body and the extra Wheel.
		Assert.Equal(256, live.width);
		Assert.Same(live, Cube("Wheel"));
		Assert.Null(Cube("Car"));
		s.reflection.enabled = false;
		// Disabling the script destroys the texture at once, so Unity's bool conversion of the
		// destroyed object gives false. Enabling it again makes a new cubemap.
		Assert.False(live);
		s.reflection.enabled = true;
		Engine.Step();
		Assert.True(Cube("Body"));
		Assert.NotSame(live, Cube("Body"));
	}

	[Fact]
	public void RealReflectionFallsBackToTheScenesStaticCubemapForGood() {
		SystemInfo.supportsRenderTextures = false;
		foreach (string level in new[] { "garaz1", "garaz2", "garaz3", "plac1", "menu" }) {
			s = Scene.Build(level);
			s.reflection.deep = false;
			Engine.Steps(2);
			Texture cube = Cube("Car");
			// Each garage level maps to its static cubemap by name, e.g. "garaz2" expects
			// "garage2_cubemap", while the menu level gets none.
			Assert.Equal(level == "menu" ? null : level.Replace("garaz", "garage") + "_cubemap", cube?.name);
		}
		SystemInfo.supportsRenderTextures = true;
		Engine.Step();
		// Turning render-texture support back on does not bring back a live cubemap once the
		// static one was chosen.
		Assert.IsNotType<RenderTexture>(Cube("Car"));
	}

	[Fact]
	public void RealReflectionSetCubeMapReachesItselfItsChildrenOrTheWholeHierarchy() {
		Cubemap cubemap = new Cubemap();
		// deep alone reaches only the direct child ("2"); deep with doubledeep reaches the object,
		// its child and its grandchild ("123").
		foreach (var (deep, doubledeep, reached) in new[] { (false, false, "1"), (true, false, "2"), (true, true, "123") }) {
			Engine.Reset();
			GameObject[] chain = new GameObject[4];
			for (int i = 1; i < 4; i++) {
				// chain[0] stays unused so that each index matches the object's name.
				chain[i] = new GameObject(i.ToString(), typeof(Renderer));
				chain[i].renderer.materials = new Material[] { new Material() };
				if (i > 1) {
					chain[i].transform.parent = chain[i - 1].transform;
				}
			}
			RealReflectionSetCubeMap set = chain[1].AddComponent<RealReflectionSetCubeMap>();
			set.cubemap = cubemap;
			set.deep = deep;
			set.doubledeep = doubledeep;
			Engine.Step();
			Assert.Equal(reached, string.Concat(chain.Skip(1).Where(g => Cube(g.name)).Select(g => g.name)));
		}
	}

	private static string[] Shoot(string key) {
		// A random temporary Data folder gives every run an empty screenshots folder beside it, so
		// only files from this press are counted.
		Application.dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Data");
		Directory.CreateDirectory(Application.dataPath + "/../screenshots");
		Play.Press(key);
		return Directory.GetFiles(Application.dataPath + "/../screenshots").OrderBy(f => f).ToArray();
	}

	private static int PngWidth(string file) {
		byte[] png = File.ReadAllBytes(file);
		// A PNG holds its width as four big-endian bytes at offset 16: 8 signature bytes, then the
		// IHDR chunk's 4-byte length and 4-byte type.
		return png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
	}

	[Fact]
	public void PWritesOnePngOfTheScreenForEachCamera() {
		Engine.Step();
		string[] files = Shoot("p");
		Assert.Equal(UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Length, files.Length);
		Assert.All(files, f => Assert.Equal(1280, PngWidth(f)));
		Assert.EndsWith(" 1.png", files[0]);
	}

	[Fact]
	public void ORendersEachCameraBigAndTheLowestDepthFirst() {
		// Without the reflection script the scene is expected to have two cameras to shoot: the
		// main one and Back.
		UnityEngine.Object.Destroy(s.reflection);
		Camera back = new GameObject("Back", typeof(Camera)).camera;
		back.depth = -1;
		back.backgroundColor = new Color(0, 0, 1);
		Engine.Step();
		string[] files = Shoot("o");
		Assert.Equal(2, files.Length);
		Assert.Equal(4096, PngWidth(files[0]));
		byte[] png = File.ReadAllBytes(files[0]);
		// The compressed image data starts after the "IDAT" type bytes. Decompressing its first
		// five bytes gives the filter byte of the first row and then the first pixel's colour.
		int data = png.AsSpan().IndexOf("IDAT"u8) + 4;
		byte[] firstPixel = new byte[5];
		new ZLibStream(new MemoryStream(png, data, png.Length - data), CompressionMode.Decompress).ReadExactly(firstPixel);
		// Blue (0, 0, 255) in the first file shows that the depth -1 Back camera was rendered and
		// written first.
		Assert.Equal(new byte[] { 0, 0, 255 }, firstPixel[1..4]);
	}

	[Fact]
	public void RandomSoundPlaysAClipOfItsListAtAVariedPitch() {
		RandomSound sound = (RandomSound)UnityEngine.Object.FindObjectsOfType(typeof(RandomSound))[0];
		sound.sfxlist = new AudioClip[] { null, new AudioClip(), new AudioClip() };
		for (int i = 0; i < 100; i++) {
			// isPlaying is cleared before each call, so the check after it sees only what that
			// call did. A null entry must give no playback.
			sound.audio.isPlaying = false;
			sound.PlayRandom();
			Assert.InRange(sound.audio.pitch, 0.9f, 1.1f);
			Assert.Equal(sound.audio.clip != null, sound.audio.isPlaying);
		}
		// Over 100 calls all three entries, the null one included, come up.
		Assert.Equal(3, Enumerable.Range(0, 100).Select(i => { sound.PlayRandom(); return sound.audio.clip; }).Distinct().Count());
	}

	[Fact]
	public void RotateTurnsBySpeedEachSecondFromARandomStart() {
		Transform fan = GameObject.Find("Fan").transform;
		UnityEngine.Object.Destroy(fan.GetComponent(typeof(ShakeObject)));
		Engine.Step();
		float start = fan.rotation.eulerAngles.y;
		Assert.InRange(start, 1.7f, 91.9f);
		Engine.Steps(10);
		// With ShakeObject removed, only Rotate turns the fan: 18 degrees over ten more frames
		// from a random start.
		Assert.Equal(start + 18, fan.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void SetLogoSwapsTheLogoInGermanOrFrenchOnly() {
		foreach (string language in new[] { "Deutsch", "French", "English" }) {
			Localization.instance.currentLanguage = language;
			// The language is set before the scene is built, so SetLogo sees it from its first
			// frame.
			s = Scene.Build();
			SetLogo logo = (SetLogo)GameObject.Find("Logo").GetComponent(typeof(SetLogo));
			logo.gerLogo = new Texture2D(1, 1, TextureFormat.RGB24, false);
			logo.frLogo = new Texture2D(1, 1, TextureFormat.RGB24, false);
			logo.alsoSetOthers = true;
			logo.mat = new Material();
			logo.matNewTex = new Texture2D(1, 1, TextureFormat.RGB24, false);
			Engine.Step();
			Texture shown = ((UITexture)logo.GetComponent(typeof(UITexture))).mainTexture;
			Assert.Same(language == "Deutsch" ? logo.gerLogo : language == "French" ? logo.frLogo : null, shown);
			// The material gets matNewTex only when a localized logo was set.
			Assert.Same(shown ? logo.matNewTex : null, logo.mat.GetTexture("_MainTex"));
		}
	}

	[Fact]
	public void SetMusicVolumeScalesBySavedVolumeAndFlattensARadioWithoutEffects() {
		Engine.Step();
		Assert.Equal(1f, s.radio.volume);
		Assert.Equal(1f, s.radio.panLevel);
		PlayerPrefs.SetFloat("_audioMusic", 0.5f);
		GameSettings.audioRadioEffects = false;
		// The saved volume and the effects flag are read by a newly built scene, so the scene is
		// rebuilt after setting them. The flag is restored only after that frame has run.
		s = Scene.Build();
		Engine.Step();
		GameSettings.audioRadioEffects = true;
		Assert.Equal(0.5f, s.radio.volume);
		Assert.Equal(0f, s.radio.panLevel);
		Assert.True(s.radio.bypassEffects);
		Assert.Equal(101f, s.radio.maxDistance);
	}

	[Fact]
	public void SettingsSetterSetsShadowsByPresetAndTurnsThemOffWhenDestroyed() {
		GameSettings.gfxPreset = 2;
		Engine.Step();
		Assert.Equal(66f, QualitySettings.shadowDistance);
		UnityEngine.Object.Destroy(GameObject.Find("Settings"));
		Assert.Equal(0f, QualitySettings.shadowDistance);
	}

	[Fact]
	public void ShakeNumberShowsTheNumberShakenEveryTenthFrame() {
		UILabel label = (UILabel)GameObject.Find("Label").GetComponent(typeof(UILabel));
		Engine.Steps(9);
		// For nine frames the label is untouched. The tenth writes a number from 80 to 119.
		Assert.Null(label.text);
		Engine.Step();
		Assert.InRange(int.Parse(label.text), 80, 119);
	}

	[Fact]
	public void ShakeObjectWandersFromWhereItWas() {
		Transform fan = GameObject.Find("Fan").transform;
		// With Rotate removed, any change to the fan's rotation comes from ShakeObject. Its
		// lastRot must then match the fan's current angles.
		UnityEngine.Object.Destroy(fan.GetComponent(typeof(Rotate)));
		Engine.Steps(20);
		ShakeObject shake = (ShakeObject)fan.GetComponent(typeof(ShakeObject));
		Assert.NotEqual(Vector3.zero, shake.lastRot);
		Assert.Equal(fan.rotation.eulerAngles, shake.lastRot);
	}
}

/*
 * Builds the test garage in code. A MainScripts object carries the game, inventory, tutorial and
 * gameplay components, and a camera carries its effects. Collider targets stand in front of the
 * camera, a car with reflection stands beyond them, and audio and UI pieces follow. Engine.Reset
 * turns loading on, so no AddComponent here sends Awake. Every component wakes at the first
 * Engine.Step, after all the fields set here are in place.
 */
using System;
using UnityEngine;

/// <summary>
/// A small garage, built as the engine would load it. The camera at (0, 1, 0) looks down +z at an
/// icon, then a part and its bolt; the car stands beyond them.
/// </summary>
public class Scene {
	public GameScript game;
	public Inventory inventory;
	public TutorialControl tutorial;
	public Camera camera;
	public Raycast raycast;
	public PartScript part;
	public MountObject bolt;
	public IconScript icon;
	public RealReflection reflection;
	public AudioSource radio;
	public GameObject[] guides = new GameObject[15];

	/// <summary>
	/// Clears the objects of any earlier build first, so calling Build twice leaves one scene.
	/// </summary>
	public static Scene Build(string level = "garaz1") {
		Engine.Reset();
		Application.loadedLevelName = level;
		Scene s = new Scene();
		GameObject main = new GameObject("MainScripts");
		s.game = main.AddComponent<GameScript>();
		s.inventory = main.AddComponent<Inventory>();
		s.tutorial = main.AddComponent<TutorialControl>();
		main.AddComponent<GameplayScript>();
		// Set before any Awake or Start runs; GameplayScript.Start reaches the tutorial through
		// this field.
		s.game.tutorialControl = s.tutorial;
		s.game.quickMenu = new GameObject("QuickMenu");
		s.game.orderMenu = new GameObject("OrderMenu");
		// Both menus start inactive, so IsQuickMenuOn and IsOrderMenuOn give false.
		s.game.quickMenu.active = s.game.orderMenu.active = false;
		for (int i = 0; i < s.guides.Length; i++) {
			s.guides[i] = new GameObject("Guide " + i);
			s.guides[i].active = false;
		}
		// The fifteen guides split by index: 0 to 2 go to the first stage list, 3 to 12 to the
		// second (first 3, count 10), 13 to the third, and 14 is the extra tutorial.
		s.tutorial.stageAction = Stages(s.guides, 0, 3);
		s.tutorial.stageAction1 = Stages(s.guides, 3, 10);
		s.tutorial.stageAction2 = Stages(s.guides, 13, 1);
		s.tutorial.otherTutorials = new GameObject[] { s.guides[14] };

		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(TiltShift), typeof(DepthOfField34), typeof(CameraFade));
		// Camera.main finds only an enabled camera with this tag.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 1, 0);
		s.camera = cam.camera;
		s.raycast = cam.AddComponent<Raycast>();
		s.raycast.autoFocus = true;
		cam.AddComponent<ScreenshotTakerPro>();
		cam.AddComponent<SetCameraQuality>();

		GameObject icon = new GameObject("Icon");
		s.icon = icon.AddComponent<IconScript>();
		s.icon.mode = gameMode.PartSelect;
		// This collider sits on the centre line at z 1.5 with radius 0.2. A ray from the camera
		// along +z therefore meets it 1.3 away, before the part.
		Collide(new GameObject("IconCollider"), 11, 1.5f, 0.2f).transform.parent = icon.transform;
		// The part and the bolt share the point at z 2.2. The part's 0.2 radius is met at 2.0 and
		// the bolt's 0.05 at 2.15. Their layers, 16 and 14, let a layer mask pick one.
		s.part = Collide(new GameObject("Part"), 16, 2.2f, 0.2f).AddComponent<PartScript>();
		s.part.id = 61;
		s.part.condition = 0.5f;
		s.bolt = Collide(new GameObject("Bolt"), 14, 2.2f, 0.05f).AddComponent<MountObject>();

		GameObject car = new GameObject("Car", typeof(Renderer));
		// The car stands at z 5, past every collider.
		car.transform.position = new Vector3(0, 1, 5);
		car.renderer.materials = new Material[] { new Material() };
		GameObject body = new GameObject("Body", typeof(Renderer));
		body.renderer.materials = new Material[] { new Material(), new Material() };
		body.transform.parent = car.transform;
		s.reflection = car.AddComponent<RealReflection>();
		car.AddComponent<RealReflectionGetCubeMap>().from = body;

		GameObject radio = new GameObject("Radio", typeof(AudioSource));
		s.radio = radio.audio;
		s.radio.clip = new AudioClip { name = "song" };
		radio.AddComponent<RadioPlaylist>();
		radio.AddComponent<SetMusicVolume>().radio = true;
		GameObject logo = new GameObject("Logo", typeof(UITexture));
		logo.AddComponent<SetLogo>();
		new GameObject("Label", typeof(UILabel)).AddComponent<ShakeNumber>().number = 100;
		GameObject fan = new GameObject("Fan", typeof(Rotate), typeof(ShakeObject));
		((Rotate)fan.GetComponent(typeof(Rotate))).speed = new Vector3(0, 90, 0);
		new GameObject("Tools", typeof(AudioSource)).AddComponent<RandomSound>().sfxlist = new AudioClip[] { new AudioClip { name = "clank" } };
		new GameObject("Settings").AddComponent<SettingsSetter>().enableRealTimeShadow = true;
		new GameObject("Wheel", typeof(Renderer)).AddComponent<RealReflectionSetCubeMap>().cubemap = new Cubemap();
		return s;
	}

	/// <summary>
	/// Puts the object on the camera's centre line (x 0, y 1) at depth z and gives it a sphere
	/// collider of that radius.
	/// </summary>
	private static GameObject Collide(GameObject go, int layer, float z, float radius) {
		go.layer = layer;
		go.transform.position = new Vector3(0, 1, z);
		go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}

	/// <summary>
	/// Builds count stages, each enabling one guide from first onward and disabling none; first
	/// plus count must not pass the array's end.
	/// </summary>
	private static _stageAction[] Stages(GameObject[] guides, int first, int count) {
		_stageAction[] stages = new _stageAction[count];
		for (int i = 0; i < count; i++) {
			stages[i] = new _stageAction { stage_enable = new GameObject[] { guides[first + i] }, stage_disable = new GameObject[0] };
		}
		return stages;
	}
}

/*
 * Holds the shared game state in one component, reached through the static Get, which gives null
 * until Awake has stored the instance. Other scripts read and set mode, menus, focus and lifter
 * state through the small accessors. Mode changes go through the ChangeMode coroutine so the
 * tutorial control hears of each one. The two check methods scan the loaded scene on every call
 * rather than keeping a list.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's state, on the object named "MainScripts". What the rest of the game sets (menus,
/// cursor, lifter, the car) the scene sets here.
/// </summary>
[Serializable]
public class GameScript : MonoBehaviour {
	private static GameScript instance;

	public gameMode mode = gameMode.Garage;

	public bool holdMode;

	public bool pause;

	public bool allowIcons = true;

	public int mission;

	// Tutorial lessons already seen, flags 0 to 9.
	public bool[] tutorial = new bool[10];

	public TutorialControl tutorialControl;

	public GameObject quickMenu;

	public GameObject orderMenu;

	public bool normalCursor;

	public int unmountGroup;

	public float lifterPos;

	public bool carLoaded;

	// Ids of the parts that the mission wants mounted new.
	public int[] missionGoals = new int[0];

	public PartScript partMouseOver;

	public PartScript focusedPart;

	public bool focusedOnMount;

	public static GameScript Get() {
		return instance;
	}

	public virtual void Awake() {
		instance = this;
	}

	/// <summary>
	/// The mode is set and the tutorial told before the first yield, so both happen inside the
	/// StartCoroutine call; tutorialControl must be assigned first.
	/// </summary>
	public virtual IEnumerator ChangeMode(gameMode m) {
		mode = m;
		tutorialControl.OtherTutorials();
		yield break;
	}

	public virtual bool IsQuickMenuOn() {
		return quickMenu && quickMenu.active;
	}

	public virtual bool IsOrderMenuOn() {
		return orderMenu && orderMenu.active;
	}

	public virtual bool IsNormalCursorOn() {
		return normalCursor;
	}

	public virtual void SetPartMouseOver(PartScript p) {
		partMouseOver = p;
	}

	public virtual void FocusOnPart(PartScript p) {
		focusedPart = p;
	}

	public virtual bool isFocusedOn(PartScript p) {
		return focusedPart == p;
	}

	public virtual int GetUnmountGroup() {
		return unmountGroup;
	}

	public virtual void FocusedOnMount(bool b) {
		focusedOnMount = b;
	}

	public virtual float GetLifterPos() {
		return lifterPos;
	}

	public virtual bool CarLoaded() {
		return carLoaded;
	}

	/// <summary>
	/// False at the first bolt below 1, so a half-turned bolt fails; a scene with no bolts passes.
	/// </summary>
	public virtual bool CheckCarPartsBolts() {
		foreach (MountObject m in UnityEngine.Object.FindObjectsOfType(typeof(MountObject))) {
			if (m.screwed < 1) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Each goal id needs some mounted part of that id at condition 1 or more; an empty goal list
	/// passes, and one part can satisfy a repeated id.
	/// </summary>
	public virtual bool CheckMissionGoalsForTutorial() {
		PartScript[] parts = (PartScript[])UnityEngine.Object.FindObjectsOfType(typeof(PartScript));
		foreach (int id in missionGoals) {
			if (!Array.Exists(parts, p => p.id == id && !p.IsUnmounted() && p.condition >= 1)) {
				return false;
			}
		}
		return true;
	}
}

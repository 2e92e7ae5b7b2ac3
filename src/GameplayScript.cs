/*
 * Starts the current mission's tutorial on Start; NextMission raises GameScript's mission number
 * and starts it again.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The mission flow: each mission begins with its tutorial.
/// </summary>
[Serializable]
public class GameplayScript : MonoBehaviour {
	private static GameplayScript instance;

	public static GameplayScript Get() {
		return instance;
	}

	public virtual void Awake() {
		instance = this;
	}

	public virtual void Start() {
		BeginMission();
	}

	public virtual IEnumerator NextMission() {
		GameScript.Get().mission++;
		BeginMission();
		yield break;
	}

	public virtual void BeginMission() {
		// The coroutine runs on TutorialControl, so it stops with that component, not with this
		// one.
		TutorialControl tutorialControl = GameScript.Get().tutorialControl;
		tutorialControl.StartCoroutine(tutorialControl.RunTutorial());
	}
}

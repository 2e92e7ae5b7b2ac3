using System;
using UnityEngine;

/// <summary>
/// A bolt: screwed runs from 0 (out) to 1 (fully in).
/// </summary>
[Serializable]
public class MountObject : MonoBehaviour {
	public float screwed = 1f;

	// Turns a second for the whole way.
	public float speed = 1f;

	public bool mouseOver;

	public bool lit;

	public bool canBeUnmount { get { return screwed > 0; } }

	public virtual void LateUpdate() {
		lit = mouseOver;
		mouseOver = false;
	}

	public virtual void Action() {
		if (GameScript.Get().mode == gameMode.PartUnMount) {
			screwed = Mathf.Clamp(screwed - speed * Time.deltaTime, 0f, 1f);
		} else if (GameScript.Get().mode == gameMode.PartMount) {
			screwed = Mathf.Clamp(screwed + speed * Time.deltaTime, 0f, 1f);
		}
	}
}

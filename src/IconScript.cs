using System;
using UnityEngine;

/// <summary>
/// An icon in the world that switches the game to the mode it stands for.
/// </summary>
[Serializable]
public class IconScript : MonoBehaviour {
	public gameMode mode;

	public bool mouseOver;

	public bool lit;

	public virtual void LateUpdate() {
		lit = mouseOver;
		mouseOver = false;
	}

	public virtual bool CanRaycastClick() {
		return GameScript.Get().mode != mode;
	}

	public virtual void Click() {
		GameScript.Get().StartCoroutine(GameScript.Get().ChangeMode(mode));
	}
}

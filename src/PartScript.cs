using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A car part. Unmounted, it stays in place as the spot where a part of its id goes back on.
/// </summary>
[Serializable]
public class PartScript : MonoBehaviour {
	public int id;

	public int partGroup;

	// 0 (broken) to 1 (new).
	public float condition = 1f;

	public bool DontShowCondition;

	public bool unSelectable;

	public bool noManualExamine;

	public bool permaExamined;

	public bool examined;

	public bool unmounted;

	public bool lit;

	private bool mouseOver;

	public virtual void MouseOver() {
		mouseOver = true;
	}

	public virtual void LateUpdate() {
		lit = mouseOver;
		mouseOver = false;
	}

	public virtual bool IsUnmounted() {
		return unmounted;
	}

	public virtual float GetShowCondition() {
		return examined || permaExamined ? condition : -1;
	}

	/// <summary>
	/// Makes the condition known; for good unless temporary.
	/// </summary>
	public virtual IEnumerator Examine(bool temporary) {
		examined = true;
		permaExamined = permaExamined || !temporary;
		yield break;
	}

	public virtual IEnumerator Action() {
		if (!unmounted) {
			Inventory.Get().Add(id, condition);
			unmounted = true;
		} else {
			float best = Inventory.Get().TakeBest(id);
			if (best >= 0) {
				condition = best;
				examined = false;
				unmounted = false;
			}
		}
		yield break;
	}
}

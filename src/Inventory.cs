using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's parts by id and condition: new at condition 1, used below.
/// </summary>
[Serializable]
public class Inventory : MonoBehaviour {
	private static Inventory instance;

	public List<KeyValuePair<int, float>> items = new List<KeyValuePair<int, float>>();

	// What the tooltip shows; -1 for nothing.
	public int mouseOverId = -1;

	public float mouseOverCondition = -1;

	public static Inventory Get() {
		return instance;
	}

	public virtual void Awake() {
		instance = this;
	}

	public virtual void Add(int id, float condition) {
		items.Add(new KeyValuePair<int, float>(id, condition));
	}

	public virtual int GetNewItemsById(int id) {
		return items.FindAll(i => i.Key == id && i.Value >= 1).Count;
	}

	public virtual int GetUsedItemsById(int id) {
		return items.FindAll(i => i.Key == id && i.Value < 1).Count;
	}

	/// <summary>
	/// Takes out the part of that id in the best condition and gives its condition, or -1 when there is none.
	/// </summary>
	public virtual float TakeBest(int id) {
		int best = -1;
		for (int i = 0; i < items.Count; i++) {
			if (items[i].Key == id && (best < 0 || items[i].Value > items[best].Value)) {
				best = i;
			}
		}
		if (best < 0) {
			return -1;
		}
		float condition = items[best].Value;
		items.RemoveAt(best);
		return condition;
	}

	public virtual void SetMouseOver(int id, float condition, bool showCondition) {
		mouseOverId = id;
		mouseOverCondition = showCondition ? condition : -1;
	}
}

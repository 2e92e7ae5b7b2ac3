/*
 * Holds a reference to another GameObject; its Update is empty and does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class RealReflectionGetCubeMap : MonoBehaviour {
	public GameObject from;

	public virtual void Update() {
	}
}

/*
 * Makes the object wobble by easing its rotation each frame toward the last rotation plus a noise
 * offset on each axis.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeObject : MonoBehaviour {
	public Vector3 lastRot;

	public virtual void Awake() {
		lastRot = transform.rotation.eulerAngles;
	}

	public virtual void Update() {
		// Scaling by (1, 1, 1) leaves the noise unchanged.
		Vector3 shake = Vector3.Scale(HelpClass.Noise(0.5f), new Vector3(1f, 1f, 1f));
		Vector3 nextRot = lastRot;
		nextRot.x += shake.x;
		nextRot.y += shake.y;
		nextRot.z += shake.z;
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(nextRot.x, nextRot.y, nextRot.z), Time.deltaTime * 10);
		// The new rotation becomes the base for the next frame, so the offsets build up as a drift
		// rather than shaking around a fixed pose.
		lastRot = transform.rotation.eulerAngles;
	}
}

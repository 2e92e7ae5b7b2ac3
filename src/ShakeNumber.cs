/*
 * Every tenth frame, shows number plus a random integer offset from -20 to 19 on the UILabel.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeNumber : MonoBehaviour {
	public int number;

	public virtual void Update() {
		if (Time.frameCount % 10 == 0) {
			((UILabel)GetComponent(typeof(UILabel))).text = (number + UnityEngine.Random.Range(-20, 20)).ToString();
			return;
		}
	}
}

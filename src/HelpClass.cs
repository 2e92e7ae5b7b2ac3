using System;
using UnityEngine;

[Serializable]
public class HelpClass {
	/// <summary>
	/// Each axis random within plus or minus amount.
	/// </summary>
	public static Vector3 Noise(float amount) {
		return new Vector3(UnityEngine.Random.Range(-amount, amount), UnityEngine.Random.Range(-amount, amount), UnityEngine.Random.Range(-amount, amount));
	}
}

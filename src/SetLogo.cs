/*
 * At Awake, replaces the UITexture's image with a German or French logo to match the current
 * localization language. It can also set a shared material's main texture.
 */
using System;
using UnityEngine;

[Serializable]
public class SetLogo : MonoBehaviour {
	public Texture2D gerLogo;

	public Texture2D frLogo;

	public bool alsoSetOthers;

	public Material mat;

	public Texture2D matNewTex;

	public virtual void Awake() {
		if (Localization.instance.currentLanguage == "Deutsch") {
			((UITexture)GetComponent(typeof(UITexture))).mainTexture = gerLogo;
			if (alsoSetOthers) {
				// The same matNewTex is applied for both German and French, and only when
				// alsoSetOthers is set.
				mat.SetTexture("_MainTex", matNewTex);
			}
		}
		if (Localization.instance.currentLanguage == "French") {
			((UITexture)GetComponent(typeof(UITexture))).mainTexture = frLogo;
			if (alsoSetOthers) {
				mat.SetTexture("_MainTex", matNewTex);
			}
		}
	}
}

/*
 * Assigns a fixed cubemap to the "_Cube" slot of materials once at Start. It can target the
 * object's own renderer, its direct children, or, with doubledeep, the whole hierarchy through
 * recursion.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RealReflectionSetCubeMap : MonoBehaviour {
	public bool deep = true;

	public bool doubledeep;

	public Cubemap cubemap;

	public virtual void Start() {
		// doubledeep takes precedence: deep is cleared so the two modes never combine.
		if (deep && doubledeep) {
			deep = false;
		}
		if (!enabled) {
			return;
		}
		UpdateCubemap();
	}

	/// <summary>
	/// Depth-first walk that sets the cubemap on this object's renderer if it has one, then on
	/// every descendant.
	/// </summary>
	public virtual void Recurent(Transform obj) {
		if (obj.gameObject.renderer) {
			Material[] materials;
			for (int j = 0, J = (materials = obj.gameObject.renderer.materials).Length; j < J; j++) {
				materials[j].SetTexture("_Cube", cubemap);
			}
		}
		IEnumerator e = UnityRuntimeServices.GetEnumerator(obj);
		while (e.MoveNext()) {
			object o = e.Current;
			Transform t = o is Transform ? (Transform)o : (Transform)RuntimeServices.Coerce(o, typeof(Transform));
			Recurent(t);
			UnityRuntimeServices.Update(e, t);
		}
	}

	public virtual void UpdateCubemap() {
		if (doubledeep) {
			Recurent(transform);
		} else {
			if (deep) {
				// Only direct children are visited here, and each one is assumed to have a
				// renderer.
				IEnumerator e = UnityRuntimeServices.GetEnumerator(transform);
				while (e.MoveNext()) {
					object o = e.Current;
					Transform m_transform = o is Transform ? (Transform)o : (Transform)RuntimeServices.Coerce(o, typeof(Transform));
					Material[] materials;
					for (int j = 0, J = (materials = m_transform.renderer.materials).Length; j < J; j++) {
						materials[j].SetTexture("_Cube", cubemap);
					}
				}
			} else {
				Material[] materials;
				for (int j = 0, J = (materials = renderer.materials).Length; j < J; j++) {
					materials[j].SetTexture("_Cube", cubemap);
				}
			}
		}
	}
}

/*
 * Drives the camera's depth-of-field focus and mouse interaction with icons, car parts and mount
 * objects, choosing one raycast branch per frame from the current GameScript mode. Autofocus runs
 * every frame, even while paused or in hold mode. Interaction then stops early in those states.
 * Hovering a part reports it to Inventory and GameScript. A left click on a part in the unmount
 * group focuses it first, and a second click on the already focused part starts its Action or
 * Examine coroutine.
 */
using System;
using UnityEngine;

[Serializable]
public class Raycast : MonoBehaviour {
	public bool autoFocus;

	public float autoFocusTime = 10f;

	public LayerMask autoFocusLayerMask;

	public bool autoFocusMaxBlur;

	private TiltShift dofComponent;

	private DepthOfField34 dofComponentAlt;

	private bool blockButton;

	private bool prevMB0;

	private Ray ray;

	private RaycastHit hit;

	/// <summary>
	/// Maximum sphere-cast distance for picking parts in PartSelect mode.
	/// </summary>
	private float odlegloscSciagania = 3f;

	/// <summary>
	/// Maximum sphere-cast distance for picking parts in PartSelectMount mode.
	/// </summary>
	private float odlegloscZakladania = 3f;

	/// <summary>
	/// Maximum sphere-cast distance for picking parts in ExamineCondition mode.
	/// </summary>
	private float odlegloscSprawdzania = 2.5f;

	/// <summary>
	/// Maximum sphere-cast distance for hitting mount objects in PartUnMount and PartMount modes.
	/// </summary>
	private float odlegloscSrub = 2.5f;

	/// <summary>
	/// Caches both depth-of-field components from the main camera; either may be absent, and each
	/// later use checks it first.
	/// </summary>
	public virtual void Awake() {
		dofComponent = (TiltShift)UnityEngine.Camera.main.GetComponent(typeof(TiltShift));
		dofComponentAlt = (DepthOfField34)UnityEngine.Camera.main.GetComponent(typeof(DepthOfField34));
	}

	/// <summary>
	/// The ray starts along the camera's forward axis, so autofocus tracks whatever is at screen
	/// centre, not under the mouse.
	/// </summary>
	public virtual void Update() {
		ray = new Ray(UnityEngine.Camera.main.transform.position, UnityEngine.Camera.main.transform.forward);
		if (autoFocus) {
			if (!autoFocusMaxBlur && UnityEngine.Physics.Raycast(ray, out hit, 100f)) {
				if (dofComponent) {
					// Eases the focal point toward the hit distance and keeps it within 1.2 to
					// 100. Example: autoFocusTime 10 and deltaTime 0.02 give t = 0.2, so a focal
					// point of 5 with a hit at 10 becomes 6 this frame.
					dofComponent.focalPoint = Mathf.Clamp(Mathf.Lerp(dofComponent.focalPoint, hit.distance, Time.deltaTime * autoFocusTime), 1.2f, 100f);
				}
				if (dofComponentAlt) {
					dofComponentAlt.focalPoint = Mathf.Clamp(Mathf.Lerp(dofComponentAlt.focalPoint, hit.distance, Time.deltaTime * autoFocusTime), 1.2f, 100f);
				}
			}
			if (autoFocusMaxBlur) {
				if (dofComponent) {
					// Max blur eases the focal point toward 0.1 three times faster than normal
					// focusing, with no clamp.
					dofComponent.focalPoint = Mathf.Lerp(dofComponent.focalPoint, 0.1f, Time.deltaTime * autoFocusTime * 3);
				}
				if (dofComponentAlt) {
					dofComponentAlt.focalPoint = Mathf.Lerp(dofComponentAlt.focalPoint, 0.1f, Time.deltaTime * autoFocusTime * 3);
				}
			}
		}
		// Placed after autofocus, so focus keeps updating while paused or in hold mode, but no
		// part or icon interaction happens.
		if (GameScript.Get().holdMode || GameScript.Get().pause) {
			return;
		}
		PartScript p = null;
		blockButton = false;
		if (GameScript.Get().allowIcons && (GameScript.Get().mode == gameMode.Garage || GameScript.Get().mode == gameMode.Interior || GameScript.Get().mode == gameMode.ChipTune) && !GameScript.Get().IsQuickMenuOn()) {
			ray = new Ray(UnityEngine.Camera.main.transform.position, UnityEngine.Camera.main.transform.forward);
			// Icons are hit only within 2 units and only on layer 11. This branch returns whether
			// or not anything was hit.
			if (UnityEngine.Physics.Raycast(ray, out hit, 2f, 1 << 11)) {
				// The IconScript is read from the parent of the collider's transform, not from the
				// collider's own object.
				IconScript ic = (IconScript)hit.collider.transform.parent.GetComponent(typeof(IconScript));
				ic.mouseOver = true;
				if (UnityEngine.Input.GetMouseButtonUp(0) && !blockButton && !GameScript.Get().IsNormalCursorOn() && ic.CanRaycastClick()) {
					ic.Click();
				}
				return;
			} else {
				return;
			}
		} else if (GameScript.Get().mode == gameMode.PartSelect && !GameScript.Get().IsQuickMenuOn() && !GameScript.Get().IsOrderMenuOn()) {
			ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// 65536 is 1 << 16, so only colliders on layer 16 count as parts. The 0.01 radius
			// makes thin parts easier to hit than a plain ray would.
			if (UnityEngine.Physics.SphereCast(ray, 0.01f, out hit, odlegloscSciagania, 65536)) {
				p = (PartScript)hit.collider.gameObject.GetComponent(typeof(PartScript));
				if (p && !p.IsUnmounted()) {
					p.MouseOver();
					Inventory.Get().SetMouseOver(p.id, p.GetShowCondition(), !p.DontShowCondition);
					GameScript.Get().SetPartMouseOver(p);
					// A part reacts to a click only when it belongs to the group GameScript
					// currently allows to be unmounted.
					if (GameScript.Get().GetUnmountGroup() == p.partGroup && UnityEngine.Input.GetMouseButtonDown(0) && !blockButton) {
						if (GameScript.Get().isFocusedOn(p)) {
							p.StartCoroutine_Auto(p.Action());
						} else {
							GameScript.Get().FocusOnPart(p);
						}
					}
				}
			} else {
				// A miss clears the hover state, using -1 as "no part" for both the id and the
				// condition.
				Inventory.Get().SetMouseOver(-1, -1f, true);
				GameScript.Get().SetPartMouseOver(null);
			}
		} else if (GameScript.Get().mode == gameMode.ExamineCondition && !GameScript.Get().IsQuickMenuOn() && !GameScript.Get().IsOrderMenuOn()) {
			ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.SphereCast(ray, 0.01f, out hit, odlegloscSprawdzania, 65536)) {
				p = (PartScript)hit.collider.gameObject.GetComponent(typeof(PartScript));
				if (p) {
					p.MouseOver();
					Inventory.Get().SetMouseOver(p.id, p.GetShowCondition(), !p.DontShowCondition);
					GameScript.Get().SetPartMouseOver(p);
					// Unlike PartSelect, unmounted parts are also accepted here.
					if (GameScript.Get().GetUnmountGroup() == p.partGroup && UnityEngine.Input.GetMouseButtonDown(0) && !blockButton) {
						// Examining needs the part to be focused, selectable, open to manual
						// examination and not yet permanently examined. Otherwise the click only
						// refocuses it.
						if (GameScript.Get().isFocusedOn(p) && !p.unSelectable && !p.noManualExamine && !p.permaExamined) {
							p.StartCoroutine_Auto(p.Examine(false));
						} else {
							GameScript.Get().FocusOnPart(p);
						}
					}
				}
			} else {
				Inventory.Get().SetMouseOver(-1, -1f, true);
				GameScript.Get().SetPartMouseOver(null);
			}
		} else if (GameScript.Get().mode == gameMode.PartSelectMount && !GameScript.Get().IsQuickMenuOn() && !GameScript.Get().IsOrderMenuOn()) {
			ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.SphereCast(ray, 0.01f, out hit, odlegloscZakladania, 65536)) {
				p = (PartScript)hit.collider.gameObject.GetComponent(typeof(PartScript));
				// Mounted parts can only be focused here and never acted on. Unmounted parts in
				// the next branch get the focus-then-Action behaviour. Neither branch updates
				// Inventory's hover info.
				if (p && !p.IsUnmounted()) {
					p.MouseOver();
					GameScript.Get().SetPartMouseOver(p);
					if (GameScript.Get().GetUnmountGroup() == p.partGroup && UnityEngine.Input.GetMouseButtonDown(0) && !blockButton && !GameScript.Get().isFocusedOn(p)) {
						GameScript.Get().FocusOnPart(p);
					}
				} else if (p && p.IsUnmounted()) {
					p.MouseOver();
					GameScript.Get().SetPartMouseOver(p);
					if (GameScript.Get().GetUnmountGroup() == p.partGroup && UnityEngine.Input.GetMouseButtonDown(0) && !blockButton) {
						if (GameScript.Get().isFocusedOn(p)) {
							p.StartCoroutine_Auto(p.Action());
						} else {
							GameScript.Get().FocusOnPart(p);
						}
					}
				}
			} else {
				Inventory.Get().SetMouseOver(-1, -1f, true);
				GameScript.Get().SetPartMouseOver(null);
			}
		} else if ((GameScript.Get().mode == gameMode.PartUnMount || GameScript.Get().mode == gameMode.PartMount) && !GameScript.Get().IsQuickMenuOn()) {
			ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// 16384 is 1 << 14, so only mount objects on layer 14 are hit.
			if (UnityEngine.Physics.SphereCast(ray, 0.01f, out hit, odlegloscSrub, 16384)) {
				MountObject mo = (MountObject)hit.collider.gameObject.GetComponent(typeof(MountObject));
				if (mo) {
					mo.mouseOver = true;
					// Focus is turned off only when the cast misses. A hit on a mount object that
					// cannot be unmounted leaves the previous focus flag as it was.
					if (mo.canBeUnmount) {
						GameScript.Get().FocusedOnMount(true);
					}
					// GetMouseButton is true on every frame the button is held, so Action is
					// called repeatedly while the button stays down.
					if (UnityEngine.Input.GetMouseButton(0)) {
						mo.Action();
					}
				}
			} else {
				GameScript.Get().FocusedOnMount(false);
			}
		}
	}
}

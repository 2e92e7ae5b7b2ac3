/*
 * These tests cover the raycasting script: what lights up, what gets focused, unmounted, mounted
 * or turned, and how the TiltShift focal point eases toward what the camera sees. Each test
 * changes mode or flags on the scene's game object, then steps frames or clicks through Play and
 * checks the result. Play.Click holds the button for one frame and releases it on the next. Parts
 * usually need two clicks: the first focuses the part and the second acts on it.
 */
using UnityEngine;
using Xunit;

public class RaycastTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this initializer gives every test a freshly
	/// built scene before the constructor body runs.
	/// </summary>
	private Scene s = Scene.Build();

	public RaycastTests() {
		// Mission 3 is the one TutorialTests shows to bring up no guide screen. So no tutorial
		// switches the mode to RadioOff under these tests.
		s.game.mission = 3;
		Engine.Step();
	}

	[Fact]
	public void AutofocusEasesTowardWhatTheCameraLooksAtEvenPausedAndMaxBlurPullsIn() {
		TiltShift tilt = (TiltShift)s.camera.GetComponent(typeof(TiltShift));
		// With DepthOfField34 gone, the test checks that the autofocus still drives TiltShift on
		// its own.
		UnityEngine.Object.Destroy(s.camera.GetComponent(typeof(DepthOfField34)));
		s.game.pause = true;
		Engine.Step();
		// After one paused frame the focal point has left the stub's starting 10 but not yet
		// reached 1.3. This shows it eases rather than jumps, and keeps running while paused.
		Assert.InRange(tilt.focalPoint, 1.31f, 9.9f);
		Engine.Steps(100);
		Assert.Equal(1.3f, tilt.focalPoint, 2);
		// Moving IconCollider into the line of sight gives a nearer hit, and the focus follows it
		// down to 1.2 within 100 frames.
		GameObject.Find("IconCollider").transform.position = new Vector3(0, 1, 0.5f);
		Engine.Steps(100);
		Assert.Equal(1.2f, tilt.focalPoint, 3);
		// With autoFocusMaxBlur set, the same view pulls the focal point in to 0.1.
		s.raycast.autoFocusMaxBlur = true;
		Engine.Steps(100);
		Assert.Equal(0.1f, tilt.focalPoint, 2);
	}

	[Fact]
	public void TheIconLookedAtLightsAndAClickRunsIt() {
		s.game.tutorial[0] = true;
		Engine.Step();
		Assert.True(s.icon.lit);
		// The same click on the same icon ends in Garage with normalCursor on and in PartSelect
		// with it off, so this flag picks which mode the icon leads to.
		s.game.normalCursor = true;
		Play.Click();
		Assert.Equal(gameMode.Garage, s.game.mode);
		s.game.normalCursor = false;
		Play.Click();
		Assert.Equal(gameMode.PartSelect, s.game.mode);
	}

	[Fact]
	public void IconsNeedAllowIconsAndNoQuickMenu() {
		s.game.allowIcons = false;
		Engine.Step();
		Assert.False(s.icon.lit);
		s.game.allowIcons = true;
		// allowIcons alone is not enough: an active quickMenu also keeps the icon dark.
		s.game.quickMenu.active = true;
		Engine.Step();
		Assert.False(s.icon.lit);
	}

	[Fact]
	public void APartIsPickedFocusedAndTakenOff() {
		s.game.mode = gameMode.PartSelect;
		Engine.Step();
		Assert.True(s.part.lit);
		// Hovering the part fills in its id, 61, but leaves mouseOverCondition at -1 until the
		// part is examined.
		Assert.Equal(61, s.inventory.mouseOverId);
		Assert.Equal(-1, s.inventory.mouseOverCondition);
		Assert.Same(s.part, s.game.partMouseOver);
		// The first click only focuses the part. The second takes it off and records one item of
		// id 61 in the inventory.
		Play.Click();
		Assert.Same(s.part, s.game.focusedPart);
		Assert.False(s.part.IsUnmounted());
		Play.Click();
		Assert.True(s.part.IsUnmounted());
		Assert.Equal(1, s.inventory.GetUsedItemsById(61));
		// Moving the mouse off the part clears the id back to -1 and partMouseOver to null.
		Input.mousePosition = Vector3.zero;
		Engine.Step();
		Assert.Equal(-1, s.inventory.mouseOverId);
		Assert.Null(s.game.partMouseOver);
	}

	[Fact]
	public void OnlyPartsOfTheUnmountGroupTakeAClick() {
		s.game.mode = gameMode.PartSelect;
		// The part still lights in group 2, but neither click focuses it.
		s.game.unmountGroup = 2;
		Play.Click();
		Play.Click();
		Assert.True(s.part.lit);
		Assert.Null(s.game.focusedPart);
	}

	[Fact]
	public void HoldPauseAndTheMenusStopPicking() {
		s.game.mode = gameMode.PartSelect;
		s.game.holdMode = true;
		Engine.Step();
		Assert.False(s.part.lit);
		s.game.holdMode = false;
		s.game.pause = true;
		Engine.Step();
		Assert.False(s.part.lit);
		s.game.pause = false;
		// The order menu stops part picking, but bolts in PartUnMount still light under it. Only
		// the quick menu darkens them too.
		s.game.orderMenu.active = true;
		Engine.Step();
		Assert.False(s.part.lit);
		s.game.mode = gameMode.PartUnMount;
		Engine.Step();
		Assert.True(s.bolt.lit);
		s.game.quickMenu.active = true;
		Engine.Step();
		Assert.False(s.bolt.lit);
	}

	[Fact]
	public void AClickOnTheFocusedPartExaminesIt() {
		s.game.mode = gameMode.ExamineCondition;
		Play.Click();
		// The first click focuses without showing a condition (-1). The second shows the part's
		// 0.5.
		Assert.Equal(-1, s.part.GetShowCondition());
		Play.Click();
		Assert.Equal(0.5f, s.inventory.mouseOverCondition);
	}

	[Fact]
	public void ExaminingNeedsASelectableManuallyExaminablePart() {
		s.game.mode = gameMode.ExamineCondition;
		s.part.unSelectable = true;
		Play.Click();
		Play.Click();
		s.part.unSelectable = false;
		s.part.noManualExamine = true;
		Play.Click();
		Assert.Same(s.part, s.game.focusedPart);
		Assert.Equal(-1, s.part.GetShowCondition());
	}

	[Fact]
	public void ExaminingReachesLessFarThanPicking() {
		// At z 2.9 the part is within picking reach but beyond examining reach.
		s.part.transform.position = new Vector3(0, 1, 2.9f);
		s.game.mode = gameMode.PartSelect;
		Engine.Step();
		Assert.True(s.part.lit);
		s.game.mode = gameMode.ExamineCondition;
		Engine.Step();
		Assert.False(s.part.lit);
	}

	[Fact]
	public void AnUnmountedPartOnceFocusedGoesBackOnWithTheBestOfItsId() {
		s.game.mode = gameMode.PartSelectMount;
		s.part.unmounted = true;
		// Of the two id-61 items, mounting takes the better one, so the part comes back with
		// condition 1 rather than 0.3.
		s.inventory.Add(61, 0.3f);
		s.inventory.Add(61, 1f);
		Play.Click();
		Assert.True(s.part.IsUnmounted());
		Play.Click();
		Assert.False(s.part.IsUnmounted());
		Assert.Equal(1f, s.part.condition);
		Assert.Equal(1, s.inventory.GetUsedItemsById(61));
	}

	[Fact]
	public void AMountedPartIsOnlyFocusedWhenMounting() {
		s.game.mode = gameMode.PartSelectMount;
		Play.Click();
		Play.Click();
		Assert.Same(s.part, s.game.focusedPart);
		Assert.False(s.part.IsUnmounted());
		Assert.Empty(s.inventory.items);
	}

	[Fact]
	public void TheBoltUnderTheMouseLightsAndTurnsWhileHeld() {
		s.game.mode = gameMode.PartUnMount;
		Engine.Step();
		Assert.True(s.bolt.lit);
		Assert.True(s.game.focusedOnMount);
		// The bolt goes to 0.8 after ten held frames unmounting. Five held frames mounting then
		// bring it to 0.9, a gain of 0.1, or 0.02 a frame.
		Input.held.Add("mouse 0");
		Engine.Steps(10);
		Assert.Equal(0.8f, s.bolt.screwed, 3);
		s.game.mode = gameMode.PartMount;
		Engine.Steps(5);
		Assert.Equal(0.9f, s.bolt.screwed, 3);
		Input.held.Clear();
		Input.mousePosition = Vector3.zero;
		Engine.Step();
		Assert.False(s.game.focusedOnMount);
	}

	[Fact]
	public void ABoltColliderWithoutItsScriptIsPassedOver() {
		// Only the script is removed and the collider stays, so the hit finds no bolt and
		// focusedOnMount stays false.
		UnityEngine.Object.Destroy(s.bolt);
		s.game.mode = gameMode.PartUnMount;
		Input.held.Add("mouse 0");
		Engine.Step();
		Input.held.Clear();
		Assert.False(s.game.focusedOnMount);
	}
}

/*
 * These tests cover the tutorial. Each mission shows its guide screens in a fixed order, each one
 * only once the player meets its condition: the car loaded, the radio on, the lifter raised, a
 * menu closed, an item in stock, a part taken off or put back, a bolt fully screwed. A showing
 * guide holds the game in RadioOff, and closing it resumes the next mode. The tests set those
 * conditions directly on the scene and check that no guide appears early.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	private Scene s = Scene.Build();

	private GameObject[] guides;

	public TutorialTests() {
		guides = s.guides;
	}

	// The player closes the guide screen once it shows; within a second the tutorial goes on in the
	// given mode.
	private void Close(int guide, gameMode after) {
		Play.Until(() => guides[guide].active);
		Assert.Equal(gameMode.RadioOff, s.game.mode);
		guides[guide].active = false;
		// Stepping stops as soon as the mode leaves RadioOff, at most 60 frames.
		for (int i = 0; i < 60 && s.game.mode == gameMode.RadioOff; i++) {
			Engine.Step();
		}
		Assert.Equal(after, s.game.mode);
	}

	[Fact]
	public void MissionZeroFadesInShowsThreeScreensAndBeginsMissionOne() {
		CameraFade fade = (CameraFade)s.camera.GetComponent(typeof(CameraFade));
		Engine.Steps(100);
		// Within 100 frames the screen fade reaches alpha 0 before the first guide is closed.
		Assert.Equal(0, fade.currentScreenOverlayColor.a, 3);
		Close(0, gameMode.Gameplay);
		Engine.Steps(200);
		Assert.False(guides[1].active);
		// Guide 1 waits for the radio to play. Guide 2 waits for lifterPos 1.
		s.radio.Play();
		Close(1, gameMode.Gameplay);
		Engine.Steps(400);
		Assert.False(guides[2].active);
		s.game.lifterPos = 1;
		Close(2, gameMode.RadioOff);
		// Closing guide 2 moves the game to mission 1. Guide 3 then waits for carLoaded.
		Assert.Equal(1, s.game.mission);
		s.game.carLoaded = true;
		Play.Until(() => guides[3].active);
	}

	[Fact]
	public void MissionOneTeachesSevenLessonsAsThePlayerGoes() {
		s.game.mission = 1;
		s.game.missionGoals = new int[] { 61 };
		s.game.orderMenu.active = true;
		// An open order menu does not hold back guide 3 once the car is loaded. Guide 4 waits
		// until the menu is closed.
		Engine.Steps(100);
		Assert.False(guides[3].active);
		s.game.carLoaded = true;
		Close(3, gameMode.RobotEvent);
		Engine.Steps(100);
		Assert.False(guides[4].active);
		s.game.orderMenu.active = false;
		Close(4, gameMode.RobotEvent);
		s.inventory.Add(61, 1f);
		Close(5, gameMode.RobotEvent);
		// Guide 6 follows the switch to PartSelect and leaves the mode in RadioOff, because guide
		// 7 comes straight after it.
		s.game.StartCoroutine(s.game.ChangeMode(gameMode.PartSelect));
		Close(6, gameMode.RadioOff);
		Close(7, gameMode.Gameplay);
		s.game.mode = gameMode.PartSelect;
		Play.Click();
		Play.Click();
		Close(8, gameMode.Gameplay);
		Close(9, gameMode.Gameplay);
		s.game.mode = gameMode.PartSelectMount;
		Play.Click();
		Play.Click();
		// Guide 10 waits for the bolt to be screwed fully: 0.5 is not enough, 1 is.
		s.bolt.screwed = 0.5f;
		s.game.mode = gameMode.Garage;
		Engine.Steps(100);
		Assert.False(guides[10].active);
		s.bolt.screwed = 1;
		Close(10, gameMode.Gameplay);
		Assert.DoesNotContain(false, s.game.tutorial[0..7]);
	}

	[Fact]
	public void MissionTwoShowsTwoLessonsAndMissionTwentySixOneWithTheFade() {
		s.game.mission = 2;
		s.game.carLoaded = true;
		Close(11, gameMode.RobotEvent);
		Close(12, gameMode.Gameplay);
		// Mission 26 needs a new scene, and guides is taken again from it.
		s = Scene.Build();
		guides = s.guides;
		s.game.mission = 26;
		s.game.carLoaded = true;
		Close(13, gameMode.RobotEvent);
		Assert.Equal(0, ((CameraFade)s.camera.GetComponent(typeof(CameraFade))).currentScreenOverlayColor.a, 3);
	}

	[Fact]
	public void AnyOtherMissionShowsNothing() {
		s.game.mission = 3;
		s.game.carLoaded = true;
		Engine.Steps(300);
		Assert.DoesNotContain(guides, g => g.active);
		Assert.Equal(gameMode.Garage, s.game.mode);
	}

	[Fact]
	public void TheExtraGuideShowsOnceInPartSelectAndTakesTheFirstLessonsFlag() {
		s.game.mission = 1;
		Engine.Step();
		s.game.StartCoroutine(s.game.ChangeMode(gameMode.ExamineCondition));
		Assert.False(guides[14].active);
		s.game.StartCoroutine(s.game.ChangeMode(gameMode.PartSelect));
		Assert.True(guides[14].active);
		Assert.Equal(gameMode.RadioOff, s.game.mode);
		guides[14].active = false;
		s.game.StartCoroutine(s.game.ChangeMode(gameMode.PartSelect));
		Assert.False(guides[14].active);
		s.game.carLoaded = true;
		Close(4, gameMode.RobotEvent);
		Assert.False(guides[3].active);
	}

	[Fact]
	public void ASetFlagSkipsItsLessonAndTheCountsMustBeExact() {
		s.game.mission = 1;
		s.game.carLoaded = true;
		// Flags 0, 1 and 3 are set, and the inventory holds two id-61 items in condition 1, so no
		// guide shows. Taking one away leaves exactly one, and guide 5 follows.
		s.game.tutorial[0] = s.game.tutorial[1] = s.game.tutorial[3] = true;
		s.inventory.Add(61, 1f);
		s.inventory.Add(61, 1f);
		s.inventory.Add(61, 0.5f);
		s.inventory.Add(61, 0.5f);
		s.inventory.Add(49, 0.5f);
		Engine.Steps(100);
		Assert.DoesNotContain(guides, g => g.active);
		s.inventory.TakeBest(61);
		Close(5, gameMode.RobotEvent);
		Engine.Steps(100);
		Assert.DoesNotContain(guides, g => g.active);
		s.inventory.Add(61, 0.4f);
		// Guides 8 and 9 show only once the 0.5 items are gone and a 0.4 one has been added.
		s.inventory.items.RemoveAll(i => i.Value == 0.5f);
		Close(8, gameMode.Gameplay);
		Close(9, gameMode.Gameplay);
	}
}

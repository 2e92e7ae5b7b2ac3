/*
 * Runs the garage scene as a host would. It builds the scene, steps thirty frames, then feeds
 * clicks and a key press through the input stub. After each step it prints the state the scripts
 * leave.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the garage, runs frames with a little input and tells what the
/// scripts did.
/// </summary>
public static class Program {
	public static void Main() {
		// A fresh random temp folder on each run, so the screenshots folder beside Data starts
		// empty and the count printed later belongs to this run.
		Application.dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Data");
		Directory.CreateDirectory(Application.dataPath + "/../screenshots");
		Scene s = Scene.Build();
		s.game.mission = 3;
		Engine.Steps(30);
		Console.WriteLine("focus eased to " + ((TiltShift)s.camera.GetComponent(typeof(TiltShift))).focalPoint + ", cubemap " + GameObject.Find("Body").renderer.materials[0].GetTexture("_Cube").width);
		Console.WriteLine("looking at the icon, it lights: " + s.icon.lit);
		Click();
		Console.WriteLine("clicked it: the extra guide shows " + s.guides[14].active + ", mode " + s.game.mode);
		s.guides[14].active = false;
		// The mode is set by hand here, and one Step lets the scripts react before the part's lit
		// flag and the tooltip id are read.
		s.game.StartCoroutine(s.game.ChangeMode(gameMode.PartSelect));
		Engine.Step();
		Console.WriteLine("closed it, mode " + s.game.mode + "; the part lights: " + s.part.lit + ", tooltip id " + s.inventory.mouseOverId);
		Click();
		Click();
		Console.WriteLine("clicked it twice: unmounted " + s.part.IsUnmounted() + ", used parts 61 in the inventory: " + s.inventory.GetUsedItemsById(61));
		Input.held.Add("p");
		Engine.Step();
		Input.held.Remove("p");
		Console.WriteLine("pressed P: " + Directory.GetFiles(Application.dataPath + "/../screenshots").Length + " screenshots in " + Path.GetFullPath(Application.dataPath + "/../screenshots"));
		Console.WriteLine("shadows " + QualitySettings.shadowDistance + ", radio volume " + s.radio.volume + ", label " + ((UILabel)UnityEngine.Object.FindObjectsOfType(typeof(UILabel))[0]).text);
	}

	/// <summary>
	/// Holds the left button for one Step and releases it on the next, so the button reads as
	/// pressed down in the first frame and released in the second.
	/// </summary>
	private static void Click() {
		Input.held.Add("mouse 0");
		Engine.Step();
		Input.held.Remove("mouse 0");
		Engine.Step();
	}
}

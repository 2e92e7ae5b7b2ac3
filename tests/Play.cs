using System;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The player's hands: frames with a key or button held, and waiting for what should happen.
/// </summary>
public static class Play {
	public static void Press(string key) {
		Input.held.Add(key);
		Engine.Step();
		Input.held.Remove(key);
		Engine.Step();
	}

	public static void Click() {
		Press("mouse 0");
	}

	public static void Until(Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) {
			Engine.Step();
		}
		Assert.True(done());
	}
}

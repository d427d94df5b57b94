using UnityEngine;
using Xunit;

public class BuildTests : Table {
	[Fact]
	public void EveryScenePlaysFrames () {
		foreach (string scene in new[] { "Main", "DifficultySelection", "SinglePlayerGame" }) {
			Engine.Load(scene);
			Frames(1);
			Assert.Equal(scene, Engine.currentScene);
		}
	}
}

using System;
using System.Linq;
using App42.Gaming;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, server and PlayerPrefs for each test, and the start program's scenes.
/// </summary>
public abstract class Table : IDisposable {
	protected Table () {
		Engine.Reset();
		WarpServer.Reset();
		PlayerPrefs.path = null;
		Main.currentGuiPage = GuiPage.Main;
		GameManager.isPaused = false;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	public void Dispose () {
		Engine.Reset();
	}

	protected static void Frames (float seconds = 0) {
		Engine.Frame();
		Engine.Run(seconds);
	}

	protected static string Screen () {
		return Engine.Show();
	}

	protected static T Find<T> () where T : Component {
		return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}
}

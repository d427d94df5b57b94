using System;
using System.Collections.Generic;
using System.Linq;
using App42.Gaming;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, server and PlayerPrefs for each test, and the start program's scenes.
/// </summary>
public abstract class Table : IDisposable {
	public static readonly List<Peer> peers = new List<Peer>();

	protected Table () {
		peers.Clear();
		I18n.preferredLanguage = SystemLanguage.Catalan;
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

	// One frame, then the seconds given; the other players' clients answer each frame.
	protected static void Frames (float seconds = 0) {
		for (float t = 0; t <= seconds; t += Engine.step) {
			Engine.Frame();
			peers.ForEach(p => p.client.Update());
		}
	}

	// The player's first start: Catalan chosen before, a nick typed and "Connecta't".
	protected static void Connect (string nick = "Anna") {
		PlayerPrefs.SetInt(Main.preferredLanguageKey, (int) SystemLanguage.Catalan);
		Engine.Load("Main");
		Frames();
		Engine.Type(0, nick);
		Frames();
		Engine.Click("Connecta't");
		Frames(1);
	}

	protected static void Click (string text, float seconds = 1) {
		Engine.Click(text);
		Frames(seconds);
	}

	// "Crea una sala", named, with a password, Obligada and the target score, accepted.
	protected static void CreateRoom (string name = "Sala Anna", string password = "", string score = "101") {
		Click("Crea una sala");
		Engine.Type(0, name);
		Frames();
		Engine.Type(1, password);
		Frames();
		Click("Obligada", 0);
		Click(score, 0);
		Click("Acceptar", 2);
	}

	protected static string Screen () {
		return Engine.Show();
	}

	protected static T Find<T> () where T : Component {
		return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	// The room's row is the empty button drawn before the row's labels.
	protected static void ClickRoom (string name) {
		string[] lines = Screen().Split('\n');
		int row = Array.FindIndex(lines, l => l.EndsWith("label \"" + name + "\""));
		string button = lines.Take(row).Last(l => l.EndsWith("button \"\""));
		Engine.ClickControl(int.Parse(button.Trim().Split(' ')[0].Substring(1)));
		Frames(1);
	}

	protected static Vector3 OnScreen (Card card) {
		return Camera.main.WorldToScreenPoint(card.cachedTransform.position);
	}

	// A finger on the card, moved onto the bottom seat's drop point and lifted.
	protected static void Drag (Card card) {
		Vector3 from = OnScreen(card);
		Vector3 to = Camera.main.WorldToScreenPoint(Engine.Find("DropCardArea/PlayerBottom").transform.position);
		Engine.Touch(from.x, from.y, TouchPhase.Began);
		Frames();
		Engine.Touch(to.x, to.y, TouchPhase.Moved);
		Frames();
		Engine.Touch(to.x, to.y, TouchPhase.Moved);
		Frames();
		Engine.Touch(to.x, to.y, TouchPhase.Ended);
		Frames();
	}
}

/*
 * Walks the Main scene's menu pages the way a player would. Each test loads the scene or connects
 * through the Table helpers, clicks controls by their label or texture name, and advances frames.
 * It then checks Main.currentGuiPage, PlayerPrefs, the control dump from Screen or the TutorialGui
 * overlay. Other players are Peer objects whose own WarpClient reaches the same rooms, so they can
 * take a nick, fill a room or create rooms before the menu looks. An overlay is dismissed by a
 * click at screen point (10, 10) followed by a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's pages, through the Main scene as the start program builds it; other players' rooms
/// come from other client objects of the stand-in.
/// </summary>
public class MenuTests : Table {
	/// <summary>
	/// Gives the first TutorialGui among the engine's objects, or null once none is left, which is
	/// how a closed overlay is detected.
	/// </summary>
	private static TutorialGui Overlay () {
		return Find<TutorialGui>();
	}

	[Fact]
	public void TheFirstStartAsksTheLanguageAndKeepsIt () {
		// The fresh PlayerPrefs hold no language yet, so the first page is the language choice.
		Engine.Load("Main");
		Frames();
		Assert.Equal(GuiPage.Language, Main.currentGuiPage);
		Click("Castellano");
		Assert.Equal(GuiPage.Main, Main.currentGuiPage);
		Assert.Equal((int) SystemLanguage.Spanish, PlayerPrefs.GetInt(Main.preferredLanguageKey));
		// The current language is switched back to Catalan before reloading, so the Spanish
		// "Conéctate" button afterwards shows that the choice kept in PlayerPrefs is applied on
		// load.
		I18n.preferredLanguage = SystemLanguage.Catalan;
		Engine.Load("Main");
		Frames();
		Assert.Contains("button \"Conéctate\"", Screen());
	}

	[Fact]
	public void TranslationsFallBackToTheCatalanText () {
		I18n.preferredLanguage = SystemLanguage.Spanish;
		// The Catalan text is itself the lookup key, and here it comes back unchanged with Spanish
		// chosen, while the dialog below still finds its Spanish button word.
		Assert.Equal("Sala desconeguda", I18n.T("Sala desconeguda"));
		new GameObject("UserLeft").AddComponent<UserLeftGui>().text = "Bob";
		Frames();
		Assert.Contains("button \"Aceptar\"", Screen());
	}

	[Fact]
	public void ConnectingOpensTheMainMenuAndBackDisconnects () {
		Connect();
		Assert.Equal(GuiPage.MainMenu, Main.currentGuiPage);
		Assert.Contains("label \"Menú principal\"", Screen());
		Assert.Equal("Anna", PlayerPrefs.GetString(Main.nickKey));
		Click("[backButtonTexture]", 2);
		Assert.Equal(GuiPage.Main, Main.currentGuiPage);
		// A second client under the same nick connects with result 0, which the test takes as the
		// sign that the menu's session ended.
		Assert.True(new Peer("Anna").connected);
	}

	[Fact]
	public void ARefusedConnectionShowsTheErrorOnTheMainPage () {
		// An empty nick is refused, so the page stays Main and the overlay shows an error.
		Connect("");
		Assert.Equal(GuiPage.Main, Main.currentGuiPage);
		Assert.True(Overlay().isError);
		Engine.Click(10, 10);
		Frames(1);
		// Carla's Peer holds that nick first, so the menu's connection with it fails.
		new Peer("Carla");
		Engine.Type(0, "Carla");
		Frames();
		Click("Connecta't");
		Assert.Equal(GuiPage.Main, Main.currentGuiPage);
		Assert.Contains("Error de connexió", Overlay().text);
	}

	[Fact]
	public void AQuestionOpensItsTutorialAndAClickClosesIt () {
		Connect();
		Click("[questionTexture]");
		Assert.Contains("Accedeix a la sala", Overlay().text);
		Assert.False(Overlay().isError);
		Engine.Click(10, 10);
		Frames(1);
		Assert.Null(Overlay());
	}

	[Fact]
	public void CreatingARoomSavesTheDeckAndOpensTheOnlineTable () {
		Connect();
		// Zero seconds still runs one frame, because Frames loops while t <= seconds starting from
		// t = 0.
		Click("[spanishDeck]", 0);
		CreateRoom("Sala Anna", "clau");
		Assert.Equal(0, PlayerPrefs.GetInt(Main.selectedDeckKey));
		Assert.Equal("MultiPlayerGame", Engine.currentScene);
		Assert.Equal("Sala Anna", MultiPlayerGameManager.roomData.getName());
		var info = new Peer("Bob").Info(MultiPlayerGameManager.roomData.getId());
		Assert.Equal(new[] { "Anna" }, info.getJoinedUsers());
		Assert.Equal("clau", info.getProperties()[Main.passwordKey]);
		// CreateRoom chose Obligada and the default "101", each stored as 1. Peer rooms store
		// score 2, which the room list shows as 151.
		Assert.Equal(1, info.getProperties()[Main.preferredVariantKey]);
		Assert.Equal(1, info.getProperties()[Main.preferredScoreKey]);
		Assert.Equal(MatchState.Waiting, info.getProperties()[Main.matchStateKey]);
	}

	[Fact]
	public void TheRoomListShowsTheRoomsWaitingForPlayersAndRefreshes () {
		new Peer("Bob").CreateRoom("Oberta");
		new Peer("Carla").CreateRoom("Tancada", "clau");
		// A room in play is left off the list, while the rooms of Bob and Carla are waiting.
		new Peer("Dani").CreateRoom("En joc", " ", MatchState.InPlay);
		Connect();
		Click("Uneix-te a una sala");
		string screen = Screen();
		Assert.Contains("label \"Oberta\"", screen);
		Assert.Contains("label \"Tancada\"", screen);
		Assert.DoesNotContain("En joc", screen);
		// Only Carla's room has a password. Bob's uses the Peer default of one space, which draws
		// no lock.
		Assert.Single(screen.Split('\n'), l => l.EndsWith("texture [lockTexture]"));
		Assert.Contains("label \"Obligada\"", screen);
		Assert.Contains("label \"151\"", screen);
		new Peer("Eva").CreateRoom("Nova");
		Click("[refreshTexture]");
		Assert.Contains("label \"Nova\"", Screen());
	}

	[Fact]
	public void AnOpenRoomJoinsAndAFullOneIsRefused () {
		Peer bob = new Peer("Bob").CreateRoom("Plena");
		new Peer("Carla").CreateRoom("Oberta");
		Connect();
		Click("Uneix-te a una sala");
		// Three joins after the list was drawn bring Bob's room to four users, the maximum
		// Peer.CreateRoom sets, so clicking it is refused though it is still listed.
		new Peer("Dani").Join(bob.roomId);
		new Peer("Eva").Join(bob.roomId);
		new Peer("Fina").Join(bob.roomId);
		ClickRoom("Plena");
		Assert.True(Overlay().isError);
		Assert.Contains("No has pogut unir-te a la sala", Overlay().text);
		Engine.Click(10, 10);
		Frames(1);
		ClickRoom("Oberta");
		Frames(1);
		Assert.Equal("MultiPlayerGame", Engine.currentScene);
		Assert.Equal("Oberta", MultiPlayerGameManager.roomData.getName());
	}

	[Fact]
	public void ALockedRoomAsksItsPassword () {
		Peer bob = new Peer("Bob").CreateRoom("Tancada", "clau");
		new Peer("Carla").CreateRoom("Altra", "clau");
		Connect();
		Click("Uneix-te a una sala");
		ClickRoom("Tancada");
		Assert.Equal(GuiPage.EnterPassword, Main.currentGuiPage);
		Assert.Contains("label \"Introdueix la clau:\"", Screen());
		Click("[backButtonTexture]");
		Assert.Equal(GuiPage.ViewRooms, Main.currentGuiPage);
		ClickRoom("Tancada");
		// A wrong password first keeps the password page and shows the error.
		Engine.Type(0, "altra");
		Frames();
		Click("Acceptar");
		Assert.Equal(GuiPage.EnterPassword, Main.currentGuiPage);
		Assert.Contains("La clau introduïda és incorrecta", Overlay().text);
		Engine.Click(10, 10);
		Frames(1);
		// The room fills before the right password is given, so the join fails and the page goes
		// back to the room list.
		new Peer("Dani").Join(bob.roomId);
		new Peer("Eva").Join(bob.roomId);
		new Peer("Fina").Join(bob.roomId);
		Engine.Type(0, "clau");
		Frames();
		Click("Acceptar", 2);
		Assert.Contains("No has pogut unir-te a la sala", Overlay().text);
		Assert.Equal(GuiPage.ViewRooms, Main.currentGuiPage);
		Engine.Click(10, 10);
		Frames(1);
		ClickRoom("Altra");
		Engine.Type(0, "clau");
		Frames();
		Click("Acceptar", 2);
		Assert.Equal("Altra", MultiPlayerGameManager.roomData.getName());
	}

	[Fact]
	public void OptionsApplyTheLanguageAndSoundOnBack () {
		Connect();
		Click("[optionsTexture]");
		Assert.Equal(GuiPage.Options, Main.currentGuiPage);
		// Language and sound are each picked with one frame, and they take effect only when
		// leaving the page.
		Click("Castellano", 0);
		Click("No", 0);
		Click("[backButtonTexture]");
		Assert.Equal(GuiPage.MainMenu, Main.currentGuiPage);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("button \"Únete a una sala\"", Screen());
		// Puts the volume back to 1 for the tests that follow.
		AudioListener.volume = 1;
	}

	[Fact]
	public void TheHeaderOpensTheLinksAndMoreGamesAndEscapeQuits () {
		Connect();
		// The link and more-games buttons leave their trace as console lines, so Console.Out is
		// captured and restored in finally even if a click throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Click("[facebookTexture]");
			Click("[rateTexture]");
			Click("[moreGamesTexture]");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("OpenURL: https://social.example/pages/studio-page", output.ToString());
		Assert.Contains("OpenURL: market://details?id=com.example.cardgame", output.ToString());
		Assert.Contains("Ads: more apps at MainScreen", output.ToString());
		Engine.Key(KeyCode.Escape);
		Frames();
		Assert.True(Engine.quit);
	}
}

/*
 * Fills Engine.scenes with one builder per scene name; Engine.Load runs a builder, which creates
 * that scene's game objects, adds their components and sets the fields and button listeners those
 * components depend on. Art gives placeholder art to a component, and Child and Seat build nested
 * hierarchies under a parent. Table builds the card table shared by the single-player and
 * multiplayer scenes, and MultiPlayerScene adds the room, waiting and chat objects to it. Because
 * Engine.Load holds back Awake until the builder returns, fields assigned after AddComponent are
 * already set when each Awake runs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program's table of scenes: each builds the objects, tags, children and inspector
/// values that the Unity scene holds. Missing art is a blank placeholder named after its field.
/// </summary>
public static class Scenes {
	public static void Register () {
		Engine.scenes["Main"] = MainScene;
		// A lone root object whose DifficultySelectionGui gets placeholder art; no other component
		// is added.
		Engine.scenes["DifficultySelection"] = () => Art(new GameObject("DifficultySelection").AddComponent<DifficultySelectionGui>());
		Engine.scenes["SinglePlayerGame"] = () => Table<GameManager>();
		Engine.scenes["MultiPlayerGame"] = MultiPlayerScene;
	}

	/// <summary>
	/// Only fields still null are filled, so values the component already holds are kept. The type
	/// test is exact, so arrays such as Texture2D[] are skipped, which is why MainScene sets
	/// deckTextures itself. For example, a null public Sprite field named back becomes a Sprite
	/// named back.
	/// </summary>
	static T Art<T> (T component) {
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(component) != null) {
				continue;
			}
			if (field.FieldType == typeof(Texture2D)) {
				field.SetValue(component, new Texture2D(field.Name));
			} else if (field.FieldType == typeof(Sprite)) {
				field.SetValue(component, new Sprite(field.Name));
			} else if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(component, new AudioClip(field.Name));
			} else if (field.FieldType == typeof(GUISkin)) {
				field.SetValue(component, new GUISkin { name = field.Name });
			}
		}
		return component;
	}

	static GameObject Child (GameObject parent, string name, float x = 0, float y = 0) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	static void AppWarp () {
		new GameObject("AppWarpManager").AddComponent<AppWarpManager>().allowRecoverConnection = true;
	}

	static void MainScene () {
		AppWarp();
		GameObject controller = new GameObject("Main") { tag = "GameController" };
		controller.AddComponent<AudioSource>();
		Main main = Art(controller.AddComponent<Main>());
		main.connectionListener = controller.AddComponent<MyConnectionListener>();
		main.zoneRequestListener = controller.AddComponent<MyZoneRequestListener>();
		main.roomRequestListener = controller.AddComponent<MyRoomRequestListener>();
		main.deckTextures = new Texture2D[] { new Texture2D("spanishDeck"), new Texture2D("catalanDeck") };
		// Marked a prefab before TutorialGui is added, so it leaves Engine.objects and the end of
		// Engine.Load skips waking its behaviour.
		main.tutorialGuiPrefab = Engine.Prefab(new GameObject("TutorialGui"));
		Art(main.tutorialGuiPrefab.AddComponent<TutorialGui>());
		Art(controller.AddComponent<LoadingGui>());
		controller.AddComponent<OptionsGui>();
		controller.AddComponent<LanguageSelectionGui>();
		controller.AddComponent<EnterPasswordGui>();
	}

	/// <summary>
	/// Each sprite is named prefix plus name, so the callers' prefixes end in a space: "catalan "
	/// with { "Copes" } gives one sprite named "catalan Copes".
	/// </summary>
	static Sprite[] Sprites (string prefix, string[] names) {
		return names.Select(n => new Sprite(prefix + n)).ToArray();
	}

	/// <summary>
	/// The card table: an orthographic camera 10 units high, the drop area with its four seats
	/// (bottom, right, top, left), the notification globe, the suit panel and the card prefab.
	/// </summary>
	static T Table<T> () where T : GameManager, new() {
		// Tagged MainCamera so Camera.main returns it, which Engine.Show uses to place sprites on
		// screen.
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject area = new GameObject("DropCardArea") { tag = "DropCardArea" };
		area.AddComponent<AudioSource>();
		DropCardArea dropCardArea = Art(area.AddComponent<DropCardArea>());
		// Index order is the seat order bottom, right, top, left. Seats sit 1.4 units above and
		// below the drop area's origin and 2.6 units to each side of it.
		dropCardArea.playersTransforms = new Transform[] {
			Seat(area, "PlayerBottom", 0, -1.4f), Seat(area, "PlayerRight", 2.6f, 0), Seat(area, "PlayerTop", 0, 1.4f), Seat(area, "PlayerLeft", -2.6f, 0)
		};
		Child(dropCardArea.playersTransforms[0].gameObject, "DropArea").AddComponent<SpriteRenderer>().sprite = new Sprite("dropArea");

		GameObject globe = new GameObject("NotificationGlobe");
		globe.AddComponent<Image>();
		GameObject notification = Child(globe, "NotificationText");
		notification.AddComponent<Text>();

		GameObject cardPrefab = new GameObject("Card");
		cardPrefab.AddComponent<Card>();
		cardPrefab.AddComponent<SpriteRenderer>();
		cardPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 2.4f);

		GameObject controller = new GameObject("GameController") { tag = "GameController" };
		T gameManager = Art(controller.AddComponent<T>());
		controller.AddComponent<CardController>();
		// The card template becomes a prefab only after its components exist. It leaves
		// Engine.objects, and its Card is not woken at the end of the load.
		gameManager.cardPrefab = Engine.Prefab(cardPrefab);
		gameManager.notificationManager = notification.AddComponent<NotificationManager>();
		gameManager.spanishDeck = Sprites("spanish ", GameManager.allCards);
		gameManager.catalanDeck = Sprites("catalan ", GameManager.allCards);
		gameManager.spanishSuits = Sprites("spanish ", Enum.GetNames(typeof(Suit)));
		gameManager.catalanSuits = Sprites("catalan ", Enum.GetNames(typeof(Suit)));

		GameObject panel = new GameObject("SuitSelectionPanel");
		panel.AddComponent<SuitSelectionPanelUi>();
		panel.AddComponent<Animator>();
		string[] choices = { "Oros", "Espases", "Copes", "Bastos", "Botifarra" };
		for (int i = 0; i < choices.Length; i++) {
			// This is a per-iteration copy. A lambda that captured i itself would see its final
			// value, 5, in every listener. The buttons pass 0 for Oros up to 4 for Botifarra.
			int suit = i;
			Child(panel, choices[i]).AddComponent<Button>().onClick.AddListener(() => gameManager.ChooseTrump(suit));
		}
		// Hidden while the scene is still building. The end of Engine.Load wakes only objects
		// active in the hierarchy, so it leaves SuitSelectionPanelUi unwoken.
		panel.SetActive(false);
		gameManager.suitSelectionPanel = panel;
		return gameManager;
	}

	/// <summary>
	/// Under the seat it builds a Canvas with TextLabel (holding PlayerName), SuitImage and
	/// ScoreText. It returns the seat's transform for playersTransforms.
	/// </summary>
	static Transform Seat (GameObject area, string name, float x, float y) {
		GameObject seat = Child(area, name, x, y);
		GameObject canvas = Child(seat, "Canvas");
		GameObject label = Child(canvas, "TextLabel");
		label.AddComponent<Image>();
		Child(label, "PlayerName").AddComponent<Text>();
		Child(canvas, "SuitImage").AddComponent<Image>();
		Child(canvas, "ScoreText").AddComponent<Text>();
		return seat.transform;
	}

	/// <summary>
	/// The card table with the room's waiting panel, and the chat panel with its button and badge
	/// inside the in-game UI that a pause hides.
	/// </summary>
	static void MultiPlayerScene () {
		AppWarp();
		MultiPlayerGameManager game = Table<MultiPlayerGameManager>();
		game.notifyListener = game.gameObject.AddComponent<MyNotifyListener>();
		game.roomRequestListener = game.gameObject.AddComponent<MyRoomRequestListener>();

		game.waitingPanel = new GameObject("WaitingPanel");
		game.waitingPanel.AddComponent<Image>();
		game.waitingPanel.AddComponent<WaitingPanelResetter>();
		Child(game.waitingPanel, "Wheel").AddComponent<Image>();
		Child(game.waitingPanel, "WaitingText").AddComponent<Text>();
		Child(game.waitingPanel, "PlayersText").AddComponent<Text>();

		GameObject ui = game.gameUi = new GameObject("GameUi");
		ui.AddComponent<DisableOnPause>();
		GameObject chat = Child(ui, "Chat");
		chat.AddComponent<Animator>();
		chat.AddComponent<AudioSource>();
		ChatManager chatManager = Art(chat.AddComponent<ChatManager>());
		chatManager.notifyListener = game.notifyListener;
		Child(chat, "TextInput").AddComponent<InputField>();
		Child(Child(chat, "ChatTextMask"), "ChatText").AddComponent<Text>();
		Child(chat, "ChatTitleLabel").AddComponent<Text>();
		Child(chat, "SendButton").AddComponent<Button>().onClick.AddListener(chatManager.SendChat);
		Child(chat, "CloseButton").AddComponent<Button>().onClick.AddListener(chatManager.Exits);
		// The badge is a child of GameUi, beside Chat rather than inside it, and it starts
		// inactive.
		chatManager.chatNotification = Child(ui, "ChatNotification");
		Child(chatManager.chatNotification, "Count").AddComponent<Text>();
		chatManager.chatNotification.SetActive(false);
		GameObject chatButton = Child(ui, "ChatButton");
		chatButton.AddComponent<Animator>();
		chatManager.chatButton = chatButton.AddComponent<ChatButton>();
		chatButton.AddComponent<Button>().onClick.AddListener(chatManager.Enters);
	}
}

/*
 * Plays the MultiPlayerGame scene as Anna, the menu's client, with Peer clients in the other
 * seats. All table traffic travels as UTF-8 "name|kind|value" messages sent with SendUpdatePeers.
 * The game under test broadcasts its deck, trump and cards, which each Peer records in messages,
 * and the test makes Bob, Carla or Dani send deck, trump and card messages back. Seats follow the
 * room's join order. Each check reads scene objects by path, the manager's public state, or what a
 * Peer received.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The online table: Anna plays from the menu, Bob, Carla and Dani are other client objects of
/// the stand-in.
/// </summary>
public class OnlineTests : Table {
	private Peer bob, carla, dani;
	private MultiPlayerGameManager game;

	/// <summary>
	/// Reads the string of the Text component on the object at the given scene path.
	/// </summary>
	private static string Text (string path) {
		return Engine.Find(path).GetComponent<Text>().text;
	}

	// Anna creates the room from the menu; Bob, Carla and Dani join it.
	private string FillRoom (string score = "101") {
		Connect();
		CreateRoom(score: score);
		game = Find<MultiPlayerGameManager>();
		// The other three join only after a second of frames in the new scene, and a further
		// second lets the now full room of four start its game.
		Frames(1);
		string id = MultiPlayerGameManager.roomData.getId();
		bob = new Peer("Bob").Join(id);
		carla = new Peer("Carla").Join(id);
		dani = new Peer("Dani").Join(id);
		Frames(1);
		return id;
	}

	[Fact]
	public void TheGameStartsWhenTheRoomIsFull () {
		Connect();
		CreateRoom();
		game = Find<MultiPlayerGameManager>();
		Frames(1);
		Assert.Equal("Esperant jugadors...", Text("WaitingPanel/WaitingText"));
		Assert.Equal("Jugadors a la sala: 1", Text("WaitingPanel/PlayersText"));
		string id = MultiPlayerGameManager.roomData.getId();
		bob = new Peer("Bob").Join(id);
		Frames(0.2f);
		Assert.Equal("Bob ha entrat a la sala", Text("NotificationGlobe/NotificationText"));
		Assert.Equal("Jugadors a la sala: 2", Text("WaitingPanel/PlayersText"));
		carla = new Peer("Carla").Join(id);
		new Peer("Dani").Join(id);
		Frames(1);
		Assert.False(Engine.Find("WaitingPanel").activeSelf);
		Assert.Equal(MatchState.InPlay, bob.Info(id).getProperties()[Main.matchStateKey]);
		// Seats follow join order, so Anna, who created the room, is first.
		Assert.Equal(new[] { "Anna", "Bob", "Carla", "Dani" }, game.participants.Select(p => p.name));
		Assert.Equal("Bob", Text("DropCardArea/PlayerRight/Canvas/TextLabel/PlayerName"));
		Assert.Equal(1, game.variant);
		// Anna's deck message lists the cards separated by commas, and the first twelve are her
		// own hand because she sits first.
		string[] deck = bob.messages.Single(m => m.StartsWith("Anna|deck|")).Split('|')[2].Split(',');
		Assert.Equal(deck.Take(12).OrderBy(c => c), game.hand.Select(c => c.id).OrderBy(c => c));
		Assert.True(Engine.Find("SuitSelectionPanel").activeSelf);
		Assert.True(Engine.Press("SuitSelectionPanel/Copes"));
		Frames();
		// Pressing Copes broadcasts Anna's trump choice as the message "Anna|trump|2".
		Assert.Contains("Anna|trump|2", carla.messages);
	}

	[Fact]
	public void ATrickIsPlayedAcrossTheFour () {
		bob = new Peer("Bob").CreateRoom("Sala Bob");
		Connect();
		Click("Uneix-te a una sala");
		// Anna joins after Bob, so she is second in the room's order. Carla, joining next, sits on
		// her right and Bob on her left.
		ClickRoom("Sala Bob");
		Frames(1);
		game = Find<MultiPlayerGameManager>();
		carla = new Peer("Carla").Join(bob.roomId);
		dani = new Peer("Dani").Join(bob.roomId);
		Frames(1);
		Assert.Equal("Carla", Text("DropCardArea/PlayerRight/Canvas/TextLabel/PlayerName"));
		Assert.Equal("Bob", Text("DropCardArea/PlayerLeft/Canvas/TextLabel/PlayerName"));
		bob.Send("deck", string.Join(",", GameManager.allCards));
		Frames(1);
		// Being second, Anna gets the second block of twelve from the deck Bob sent, cards 12 to
		// 23.
		Assert.Equal(GameManager.allCards.Skip(12).Take(12).OrderBy(c => c), game.hand.Select(c => c.id).OrderBy(c => c));
		bob.Send("trump", "0");
		Frames(0.3f);
		Assert.Equal("catalan Golds", Engine.Find("DropCardArea/PlayerLeft/Canvas/SuitImage").GetComponent<Image>().sprite.name);
		while (!game.canPlay) Frames();
		Frames(0.5f);
		Drag(game.hand[0]);
		Frames(0.5f);
		Assert.Contains("Anna|card|E2", bob.messages);
		carla.Send("card", "C1");
		Frames(1);
		Card landed = Find<DropCardArea>().activeCards.Single(c => c.id == "C1");
		// Carla's card lands on the right seat's drop point, and only x and y are compared.
		Assert.Equal((Vector2) Engine.Find("DropCardArea/PlayerRight").transform.position, (Vector2) landed.cachedTransform.position);
		dani.Send("card", "B1");
		Frames(1);
		bob.Send("card", "O2");
		// Four seconds of frames let the full trick be collected and its winner announced.
		Frames(4);
		Assert.Equal("Bob guanya la basa", Text("NotificationGlobe/NotificationText"));
		Assert.Equal(9, game.teamPoints[0]);
	}

	// Bob, Carla and Dani play as computer players of skill 1 would, with the table's rules, and
	// choose the trump given when they deal; Anna chooses Botifarra and plays allowed cards. The
	// seeds deal a match that Anna's team loses at 51 and one that it wins after eight hands.
	[Theory]
	[InlineData("51", "0", 7)]
	[InlineData("8D", "4", 1)]
	public void TheMatchEndsAtTheRoomsTarget (string score, string trump, int seed) {
		// The seed fixes the deck that Anna's game deals, and with it the whole match.
		UnityEngine.Random.InitState(seed);
		FillRoom(score);
		// Indexed by seat number; seat 0 is Anna, who plays through the scene, so her entries stay
		// null.
		Peer[] others = { null, bob, carla, dani };
		List<string>[] cards = { null, new List<string>(), new List<string>(), new List<string>() };
		Text notification = Engine.Find("NotificationGlobe/NotificationText").GetComponent<Text>();
		int[] totals = new int[2];
		int decks = 0, hands = 0, before = 0;
		string[] deck = null;
		// Runs until the end message starting with "Has " appears, capped at 100000 frames so a
		// stuck match fails instead of hanging.
		for (int frame = 0; frame < 100000 && !notification.text.StartsWith("Has "); frame++) {
			// A new deck once the table has cleared the last hand's points; its cards once the
			// seat after the dealer leads.
			string[] next = game.teamPoints.Sum() == 72 ? null : bob.messages.Where(m => m.StartsWith("Anna|deck|")).Skip(decks).Select(m => m.Split('|')[2].Split(',')).FirstOrDefault();
			if (next != null) {
				deck = next;
				decks++;
				// When a Peer's seat deals, that Peer sends the trump given by the case.
				if (game.dealer > 0) others[game.dealer].Send("trump", trump);
			}
			if (deck != null && game.turn == (game.dealer + 1) % 4) {
				for (int seat = 1; seat < 4; seat++) {
					// Seat s gets deck cards s*12 to s*12+11; for example, seat 2 gets cards 24 to
					// 35.
					cards[seat] = deck.Skip(seat * 12).Take(12).ToList();
				}
				deck = null;
			}
			int turn = game.turn;
			// A Peer plays only when it has no card on the trick yet and its card count equals
			// Anna's hand plus any card she already put on this trick. For example, Anna holding 9
			// with one card down means the seat in turn must hold 10. This keeps the test's lists
			// in step with the game's trick.
			if (turn > 0 && cards[turn].Count > 0 && cards[turn].Count == game.hand.Count + game.trick.Count(t => t.Key == 0) && !game.trick.Any(t => t.Key == turn)) {
				string card = game.ChooseCard(cards[turn], 1);
				cards[turn].Remove(card);
				others[turn].Send("card", card);
			}
			// Pressed every frame, so Botifarra is chosen whenever the suit panel is up for Anna.
			Engine.Press("SuitSelectionPanel/Botifarra");
			if (game.canPlay) {
				Frames(0.5f);
				Drag(game.hand.First(game.isValidMove));
			}
			if (game.teamPoints.Sum() == 72 && hands < decks) {
				hands++;
				before = totals.Max();
				// A hand's 72 points are split, and the team past 36 scores the excess, doubled
				// under Botifarra. For example, 44 to 28 adds 8, or 16 with no trump. The check
				// hands < decks counts each hand once, and before keeps the leading total from
				// before it.
				totals[game.teamPoints[0] > 36 ? 0 : 1] += (game.teamPoints.Max() - 36) * (game.trump == null ? 2 : 1);
				Assert.Equal("El teu equip: " + totals[0] + "   Equip rival: " + totals[1], notification.text);
			}
			Frames();
		}
		// Five seconds let the final message replace the scoreboard.
		Frames(5);
		Assert.Equal(totals[0] > totals[1] ? "Has guanyat!" : "Has perdut", notification.text);
		// Every dealt deck was one hand.
		Assert.Equal(hands, bob.messages.Count(m => m.StartsWith("Anna|deck|")));
		// The "8D" case ends after eight hands, and the "51" case ends on the hand where a total
		// first reaches 51.
		Assert.True(score == "8D" ? hands == 8 : before < 51 && totals.Max() >= 51);
	}

	[Fact]
	public void AUserLeavingStopsTheGame () {
		string id = FillRoom();
		// Bob leaves through his own client, which the game sees as a user leaving.
		bob.client.LeaveRoom(id);
		Frames(0.5f);
		UserLeftGui userLeft = Find<UserLeftGui>();
		Assert.Equal("Bob ha marxat de la sala. La partida no pot continuar", userLeft.text);
		Assert.Equal(id, userLeft.roomId);
		Click("Acceptar");
		// Accepting closes the dialog and takes Anna out of the room, leaving Carla and Dani.
		Assert.Null(Find<UserLeftGui>());
		Assert.Equal(new[] { "Carla", "Dani" }, carla.Info(id).getJoinedUsers());
	}

	[Fact]
	public void ALostConnectionPausesTheGame () {
		FillRoom();
		Card card = game.hand[0];
		// canPlay is set directly, so a touch would pick the card if the game were not paused.
		game.canPlay = true;
		bob.client.DropConnection();
		Frames(0.2f);
		Assert.True(GameManager.isPaused);
		Assert.False(Engine.Find("GameUi").activeSelf);
		Assert.Equal("S'ha perdut la connexió amb Bob. Intentant reconnectar...", Text("NotificationGlobe/NotificationText"));
		Vector3 point = OnScreen(card);
		// A touch on the card while paused selects nothing.
		Engine.Touch(point.x, point.y, TouchPhase.Began);
		Frames();
		Assert.Null(Find<CardController>().selectedCard);
		bob.client.RecoverConnection();
		Frames(0.2f);
		Assert.False(GameManager.isPaused);
		Assert.True(Engine.Press("GameUi/ChatButton"));
		Engine.Touch(point.x, point.y, TouchPhase.Began);
		Frames();
		// After the connection returns, the same touch selects the card.
		Assert.Equal(card, Find<CardController>().selectedCard);
	}

	[Fact]
	public void TheChatShowsTheRoomsLinesAndCountsThemWhileClosed () {
		Connect();
		CreateRoom();
		bob = new Peer("Bob").Join(MultiPlayerGameManager.roomData.getId());
		Frames(0.5f);
		Assert.Equal("Xat", Text("GameUi/Chat/ChatTitleLabel"));
		Assert.True(Engine.Press("GameUi/ChatButton"));
		Assert.False(Engine.Find("GameUi/ChatButton").GetComponent<Button>().interactable);
		// Runs of spaces and the line break in the typed text become single spaces in the shown
		// line.
		Assert.True(Engine.Write("GameUi/Chat/TextInput", "Hola   a\n tots"));
		Engine.Press("GameUi/Chat/SendButton");
		Frames(0.2f);
		// The second send adds nothing, so the chat holds a single line afterwards.
		Engine.Press("GameUi/Chat/SendButton");
		Frames(0.2f);
		// Each line starts with a line break and the sender's name in bold.
		Assert.Equal("\n<b>Anna:</b> Hola a tots", Text("GameUi/Chat/ChatTextMask/ChatText"));
		Engine.Press("GameUi/Chat/CloseButton");
		bob.client.SendChat("abcdefghijklmnopqrstu");
		bob.client.SendChat("dos");
		Frames(0.2f);
		// The 21-letter message shows only its first 15 letters.
		Assert.EndsWith("<b>Bob:</b> abcdefghijklmno\n<b>Bob:</b> dos", Text("GameUi/Chat/ChatTextMask/ChatText"));
		// With the chat closed, the badge counts the two unread lines.
		Assert.Equal("2", Text("GameUi/ChatNotification/Count"));
		for (int i = 0; i < 55; i++) {
			bob.client.SendChat(i.ToString());
		}
		Frames(0.2f);
		string chat = Text("GameUi/Chat/ChatTextMask/ChatText");
		// After 57 lines from Bob only the last 50 stay. Each starts with a line break, so
		// splitting gives one more part than lines.
		Assert.Equal(50, chat.Split('\n').Length - 1);
		Assert.EndsWith("<b>Bob:</b> 54", chat);
	}
}

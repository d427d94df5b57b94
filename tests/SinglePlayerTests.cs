/*
 * Plays the single-player table through its scene. One test opens it from the difficulty page and
 * drags cards, and the other plays a whole hand with the local player as dealer. Cards move by
 * touch through Drag, or by calling what CardController calls, and results are read from
 * GameManager and DropCardArea.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SinglePlayerTests : Table {
	private GameManager game;

	// From the difficulty page: the partner made Maestro, then "Jugar".
	private void OpenTable (int dealer) {
		// Deck 0 gives the "spanish" sprites checked below.
		PlayerPrefs.SetInt(Main.selectedDeckKey, 0);
		Engine.Load("DifficultySelection");
		Frames();
		Engine.Click("Maestro");
		Frames();
		Engine.Click("Jugar");
		Frames();
		game = Find<GameManager>();
		Frames();
		// The dealer is set once the scene has run a frame, then three seconds let the deal
		// finish.
		game.dealer = dealer;
		Frames(3);
	}

	[Fact]
	public void DraggedCardIsPlayedAndAnInvalidOneReturns () {
		OpenTable(2);
		while (!game.canPlay) Frames();
		Frames(0.5f);
		Assert.Equal("SinglePlayerGame", Engine.currentScene);
		// After choosing Maestro, the partner at seat 2 has skill 2 and the rivals have 1.
		Assert.Equal(new[] { 0, 1, 2, 1 }, game.skills);
		Assert.Equal(new[] { "Player", "Rival dret", "Company", "Rival esquerre" }, game.participants.Select(p => p.name));
		Assert.Equal(12, game.hand.Count);
		Assert.All(game.hand, c => Assert.Equal("spanish " + c.id, c.GetComponent<SpriteRenderer>().sprite.name));
		List<string> ids = game.hand.Select(c => c.id).ToList();
		List<string> allowed = game.AllowedCards(ids);
		// With the seed Table sets, this deal holds at least one card that is not allowed.
		Card invalid = game.hand.First(c => !allowed.Contains(c.id));
		Vector3 before = invalid.cachedTransform.position;
		// A card that is not allowed goes back to its place and stays in the hand.
		Drag(invalid);
		Assert.Equal(12, game.hand.Count);
		Assert.Equal(before, invalid.cachedTransform.position);
		Card valid = game.hand.First(c => allowed.Contains(c.id));
		Drag(valid);
		Assert.Equal(11, game.hand.Count);
		Assert.Contains(valid, Find<DropCardArea>().activeCards);
	}
}

public class SinglePlayerHandTests : Table {
	[Fact]
	public void AWholeHandIsPlayedAndScoresAllItsPoints () {
		PlayerPrefs.SetString(Main.nickKey, "Anna");
		PlayerPrefs.SetInt(Main.selectedDeckKey, 0);
		Engine.Load("SinglePlayerGame");
		GameManager game = Find<GameManager>();
		Frames();
		// Dealer 0 makes the local player choose the trump.
		game.dealer = 0;
		Frames(1);
		Assert.True(Engine.Press("SuitSelectionPanel/Botifarra"));
		Assert.False(Engine.Find("SuitSelectionPanel").activeSelf);
		Text notification = Engine.Find("NotificationGlobe/NotificationText").GetComponent<Text>();
		Assert.Equal("Botifarra", notification.text);
		// Ends when the score line appears, capped at 10000 frames.
		for (int frame = 0; frame < 10000 && !notification.text.StartsWith("El teu equip"); frame++) {
			if (game.canPlay) {
				Frames(0.5f);
				Card card = game.hand.First(c => game.isValidMove(c));
				StartPlay(game, card);
			}
			Frames();
		}
		Assert.Empty(game.hand);
		Assert.Equal(72, game.teamPoints.Sum());
		// Under Botifarra the winning team's excess over 36 is doubled; for example, 44 to 28
		// gives 8, doubled to 16, and 16 / 2 is 8.
		Assert.Equal(game.teamPoints.Max() - 36, game.matchPoints.Sum() / 2);
		Assert.Equal("El teu equip: " + game.matchPoints[0] + "   Equip rival: " + game.matchPoints[1], notification.text);
	}

	// As CardController does when a valid card is released on the drop point.
	private static void StartPlay (GameManager game, Card card) {
		game.StartCoroutine(game.PlayCard(card));
		Find<DropCardArea>().DropCard(card, true);
	}
}

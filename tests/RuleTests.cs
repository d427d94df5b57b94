/*
 * Checks GameManager's rule methods directly on the single-player scene's manager: AllowedCards,
 * Winning, ChooseCard and LongestSuit. The constructor puts seat 0 in turn with Cups as trump.
 * Allowed loads a trick before each check, so Winning and ChooseCard read the trick the last
 * Allowed call set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The table's rules, on the single-player GameManager as the scene builds it; the local player
/// (seat 0) is in turn, seat 2 is its partner.
/// </summary>
public class RuleTests : Table {
	private readonly GameManager game;

	public RuleTests () {
		Engine.Load("SinglePlayerGame");
		game = Find<GameManager>();
		game.turn = 0;
		game.trump = Suit.Cups;
	}

	/// <summary>
	/// Trick entries are "seat:card", so "3:O5" becomes seat 3 with card O5. The seat must be a
	/// single digit, and an empty string gives an empty trick.
	/// </summary>
	private List<string> Allowed (string trick, string hand) {
		game.trick = trick.Split(' ').Where(t => t != "").Select(t => new KeyValuePair<int, string>(t[0] - '0', t.Substring(2))).ToList();
		return game.AllowedCards(hand.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).ToList());
	}

	[Fact]
	public void MovesFollowTheLedSuitAndBeatTheRivals () {
		Assert.Equal(new[] { "O3", "C1" }, Allowed("", "O3 C1"));
		// Seat 3 is a rival leading O5, so the led suit must be followed with a card that beats
		// it.
		Assert.Equal(new[] { "O9" }, Allowed("3:O5", "O3 O9 C1"));
		// The partner's O9 is ahead, so any card of the led suit will do.
		Assert.Equal(new[] { "O3", "O1" }, Allowed("2:O9 3:O5", "O3 O1 C1"));
		// A rival's trump C7 is ahead, so following suit is enough.
		Assert.Equal(new[] { "O3", "O9" }, Allowed("1:O5 2:O2 3:C7", "O3 O9 C9"));
	}

	[Fact]
	public void WithoutTheLedSuitATrumpThatBeatsTheRivalsIsPlayed () {
		Assert.Equal(new[] { "C2" }, Allowed("3:O5", "C2 B1 E9"));
		// Of the trumps, only C9 beats the rival's C7.
		Assert.Equal(new[] { "C9" }, Allowed("1:O5 2:O9 3:C7", "C2 C9 B1"));
		// With the partner ahead, no trump is forced.
		Assert.Equal(new[] { "C2", "B1" }, Allowed("2:O9 3:O5", "C2 B1"));
		game.trump = null;
		Assert.Equal(new[] { "C2", "B1" }, Allowed("3:O5", "C2 B1"));
	}

	[Fact]
	public void ObligadaForcesTheLowestCardWhenTheTrickCantBeTaken () {
		Assert.Equal(new[] { "O3", "O1" }, Allowed("3:O9", "O3 O1 C1 C2"));
		// Variant 1 is Obligada, the value CreateRoom stores for it.
		game.variant = 1;
		Assert.Equal(new[] { "O3" }, Allowed("3:O9", "O3 O1 C1 C2"));
		Assert.Equal(new[] { "O1" }, Allowed("3:O12", "O3 O1 C1"));
	}

	[Fact]
	public void TheHighestTrumpElseTheHighestOfTheLedSuitWinsTheTrick () {
		Allowed("1:O5 2:O9 3:C2 0:E1", "");
		// With Cups as trump, seat 3's C2 takes the trick; without a trump, seat 2's O9, the
		// highest of the led suit, does.
		Assert.Equal(3, game.Winning().Key);
		game.trump = null;
		Assert.Equal(2, game.Winning().Key);
		Allowed("1:B8 2:B12 3:C9 0:B1", "");
		Assert.Equal(0, game.Winning().Key);
	}

	[Fact]
	public void EachSkillChoosesItsCard () {
		Allowed("2:O11", "");
		List<string> cards = new List<string> { "O3", "O12", "O9" };
		Assert.Equal("O3", game.ChooseCard(cards, 1));
		Assert.Equal("O12", game.ChooseCard(cards, 2));
		// Skill 0 picks at random: thirty draws must give more than one card, all from the list.
		HashSet<string> chosen = new HashSet<string>(Enumerable.Range(0, 30).Select(i => game.ChooseCard(cards, 0)));
		Assert.True(chosen.Count > 1 && chosen.IsSubsetOf(cards));
		Allowed("", "");
		Assert.Equal("O3", game.ChooseCard(cards, 2));
	}

	[Fact]
	public void AComputerDealerChoosesItsLongestSuit () {
		// Three Cups beat two O cards and one B card.
		Assert.Equal(Suit.Cups, GameManager.LongestSuit(new List<string> { "O1", "O2", "C1", "C2", "C3", "B1" }));
	}
}

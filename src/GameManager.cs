using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The single-player table: seats the local player and three computer players, deals, lets the
/// dealer choose trump, passes turns, checks moves, and ends tricks and hands. Seats are indexes
/// into participants, in turn order; partners sit two seats apart, so a seat's team is seat % 2.
/// </summary>
public class GameManager : MonoBehaviour {
	public static float minCardY, maxCardY, screenWorldWidth, screenWorldHeight, cardWidth, cardHeight;
	public static int maxPlayers = 4;
	public static bool isPaused;

	/// <summary>
	/// Every card name: a suit letter in Suit order, then values 1 to 12. The deck sprites follow
	/// this order.
	/// </summary>
	public static readonly string[] allCards = Enum.GetValues(typeof(Suit)).Cast<Suit>()
		.SelectMany(s => Enumerable.Range(1, 12).Select(v => CardHelper.GetCharFromSuit(s) + v.ToString())).ToArray();

	// Suit names in Suit order, for the Spanish (0) and the Catalan (1) deck.
	private static readonly string[][] suitNames = {
		new string[] { "Oros", "Espases", "Copes", "Bastos" },
		new string[] { "Barretines", "Roses", "Porrons", "Gralles" }
	};

	public GameObject cardPrefab;
	public Sprite[] spanishDeck;
	public Sprite[] catalanDeck;
	public Sprite[] spanishSuits;
	public Sprite[] catalanSuits;
	public Sprite botifarraSprite;
	public GameObject suitSelectionPanel;
	public NotificationManager notificationManager;

	public List<Participant> participants = new List<Participant>();
	public List<Card> hand = new List<Card>();
	public List<KeyValuePair<int, string>> trick = new List<KeyValuePair<int, string>>();
	public int[] skills = new int[4];
	public int[] teamPoints = new int[2];
	public int[] matchPoints = new int[2];
	public Suit? trump;
	public int variant;
	public int deck;
	public int dealer;
	public int turn;

	protected Participant localParticipant;
	protected DropCardArea dropCardArea;
	protected int handsPlayed;
	private int tricksPlayed;

	public bool canPlay {
		get;
		set;
	}

	public int localSeat {
		get { return participants.IndexOf(localParticipant); }
	}

	protected virtual void Awake () {
		Camera mainCamera = Camera.main;
		screenWorldHeight = mainCamera.orthographicSize * 2;
		screenWorldWidth = screenWorldHeight * mainCamera.aspect;
		Vector2 cardSize = cardPrefab.GetComponent<BoxCollider2D>().size;
		cardWidth = cardSize.x;
		cardHeight = cardSize.y;
		// Lowered, half the card hides below the screen's edge; raised, all of it shows.
		minCardY = -screenWorldHeight * 0.5f;
		maxCardY = minCardY + cardHeight * 0.5f + 0.2f;
		dropCardArea = GameObject.FindWithTag("DropCardArea").GetComponent<DropCardArea>();
		variant = PlayerPrefs.GetInt(Main.preferredVariantKey, 0);
		deck = PlayerPrefs.GetInt(Main.selectedDeckKey, 1);
	}

	/// <summary>
	/// Seats the local player, then the right rival, the partner and the left rival, each computer
	/// player with the skill saved by DifficultySelectionGui.
	/// </summary>
	protected virtual void Start () {
		string[] names = { I18n.T("Rival dret"), I18n.T("Company"), I18n.T("Rival esquerre") };
		string[] skillKeys = { DifficultySelectionGui.rightRivalSkillKey, DifficultySelectionGui.partnerSkillKey, DifficultySelectionGui.leftRivalSkillKey };
		localParticipant = new Participant { name = PlayerPrefs.GetString(Main.nickKey, "Player") };
		while (names.Contains(localParticipant.name)) {
			localParticipant.name += "*";
		}
		participants.Add(localParticipant);
		for (int i = 0; i < names.Length; i++) {
			participants.Add(new CpuParticipant { name = names[i], cards = new List<string>() });
			skills[i + 1] = PlayerPrefs.GetInt(skillKeys[i], 1);
		}
		dropCardArea.SetAreas(localParticipant, participants);
		dealer = Random.Range(0, maxPlayers);
		NextHand();
	}

	protected virtual void NextHand () {
		Deal(Shuffle());
	}

	protected static string[] Shuffle () {
		return allCards.OrderBy(c => Random.Range(0f, 1f)).ToArray();
	}

	/// <summary>
	/// Each seat takes its twelve cards in order from the deck; then the dealer chooses trump.
	/// </summary>
	protected void Deal (string[] cards) {
		StartCoroutine(NewHand(cards));
	}

	private IEnumerator NewHand (string[] cards) {
		// Lets the table's suit images fade out before the new trump shows.
		yield return new WaitForSeconds(0.5f);
		trick.Clear();
		teamPoints = new int[2];
		tricksPlayed = 0;
		for (int seat = 0; seat < maxPlayers; seat++) {
			List<string> seatCards = cards.Skip(seat * 12).Take(12).ToList();
			CpuParticipant cpu = participants[seat] as CpuParticipant;
			if (seat == localSeat) {
				seatCards.Sort(CompareInHand);
				hand = seatCards.Select(id => MakeCard(id, new Vector2(0, minCardY))).ToList();
			} else if (cpu != null) {
				cpu.cards = seatCards;
			}
		}
		StartCoroutine(ArrangeHand());

		if (dealer == localSeat) {
			suitSelectionPanel.SetActive(true);
		} else {
			yield return StartCoroutine(OtherTrump());
		}
	}

	/// <summary>
	/// A computer dealer chooses its longest suit.
	/// </summary>
	protected virtual IEnumerator OtherTrump () {
		yield return new WaitForSeconds(1);
		SetTrump(dealer, (int) LongestSuit(((CpuParticipant) participants[dealer]).cards));
	}

	private static int CompareInHand (string card1, string card2) {
		int bySuit = CardHelper.GetCardSuit(card1).CompareTo(CardHelper.GetCardSuit(card2));
		return bySuit != 0 ? bySuit : CardHelper.CompareCards(card1, card2);
	}

	protected Card MakeCard (string id, Vector2 position) {
		Card card = ((GameObject) Instantiate(cardPrefab)).GetComponent<Card>();
		card.id = id;
		card.GetComponent<SpriteRenderer>().sprite = (deck == 0 ? spanishDeck : catalanDeck)[Array.IndexOf(allCards, id)];
		card.cachedTransform.position = position;
		return card;
	}

	/// <summary>
	/// Lays the hand out along the bottom, left to right, each card on top of the one before.
	/// </summary>
	private IEnumerator ArrangeHand () {
		float spacing = (screenWorldWidth - cardWidth) / 12;
		Coroutine last = null;
		for (int i = 0; i < hand.Count; i++) {
			hand[i].cachedRenderer.sortingOrder = i;
			Vector2 position = new Vector2((i - (hand.Count - 1) * 0.5f) * spacing, hand[i].cachedTransform.position.y);
			last = StartCoroutine(hand[i].Arrange(position));
		}
		if (last != null) {
			yield return last;
		}
	}

	public static Suit LongestSuit (List<string> cards) {
		return Enum.GetValues(typeof(Suit)).Cast<Suit>().OrderByDescending(s => cards.Count(c => CardHelper.GetCardSuit(c) == s)).First();
	}

	/// <summary>
	/// From the suit panel's buttons: a Suit value, or 4 for Botifarra.
	/// </summary>
	public virtual void ChooseTrump (int suit) {
		if (!suitSelectionPanel.activeSelf) {
			return;
		}
		suitSelectionPanel.GetComponent<SuitSelectionPanelUi>().Disable();
		SetTrump(localSeat, suit);
	}

	/// <summary>
	/// Shows the dealer's choice (4 is Botifarra: no trump) on its seat; the seat after the dealer
	/// leads.
	/// </summary>
	protected void SetTrump (int seat, int suit) {
		trump = suit < 4 ? (Suit?) suit : null;
		dropCardArea.SetTriumphImageOnPlayer(participants[seat].name, suit < 4 ? (deck == 0 ? spanishSuits : catalanSuits)[suit] : botifarraSprite);
		notificationManager.ShowNotification(suit < 4 ? string.Format(I18n.T("El pal del triomf és {0}"), I18n.T(suitNames[deck][suit])) : I18n.T("Botifarra"));
		turn = (dealer + 1) % maxPlayers;
		StartCoroutine(BeginTurnAfter(1.5f));
	}

	private IEnumerator BeginTurnAfter (float seconds) {
		yield return new WaitForSeconds(seconds);
		dropCardArea.HighlightPlayer(participants[turn].name);
		if (turn == localSeat) {
			canPlay = true;
			hand.ForEach(c => StartCoroutine(c.FadeIn()));
			notificationManager.ShowNotification(I18n.T("És el teu torn"));
		} else {
			yield return StartCoroutine(OtherTurn());
		}
	}

	/// <summary>
	/// A computer player plays after a short wait.
	/// </summary>
	protected virtual IEnumerator OtherTurn () {
		CpuParticipant cpu = (CpuParticipant) participants[turn];
		yield return new WaitForSeconds(0.5f);
		string id = ChooseCard(cpu.cards, skills[turn]);
		cpu.cards.Remove(id);
		ShowPlayedCard(id);
	}

	/// <summary>
	/// Another player's card: made and dropped on its seat.
	/// </summary>
	protected void ShowPlayedCard (string id) {
		Card card = MakeCard(id, Vector2.zero);
		dropCardArea.DropCard(card, false);
		StartCoroutine(CardPlayed(card));
	}

	public bool isValidMove (Card card) {
		return AllowedCards(hand.Select(c => c.id).ToList()).Contains(card.id);
	}

	public virtual IEnumerator PlayCard (Card card) {
		canPlay = false;
		hand.Remove(card);
		yield return StartCoroutine(ArrangeHand());
		hand.ForEach(c => StartCoroutine(c.FadeOut()));
		yield return StartCoroutine(CardPlayed(card));
	}

	/// <summary>
	/// The card joins the trick: on top of the cards before it, and no longer to be picked.
	/// </summary>
	private IEnumerator CardPlayed (Card card) {
		card.collider2D.enabled = false;
		card.cachedRenderer.sortingOrder = 14 + trick.Count;
		trick.Add(new KeyValuePair<int, string>(turn, card.id));
		yield return new WaitForSeconds(0.5f);
		if (trick.Count < maxPlayers) {
			turn = (turn + 1) % maxPlayers;
			StartCoroutine(BeginTurnAfter(0));
			yield break;
		}

		KeyValuePair<int, string> winner = Winning();
		string winnerName = participants[winner.Key].name;
		yield return StartCoroutine(dropCardArea.AnimateEndOfTrick(new KeyValuePair<string, string>(winnerName, winner.Value)));
		dropCardArea.Clear();
		notificationManager.ShowNotification(string.Format(I18n.T("{0} guanya la basa"), winnerName));
		teamPoints[winner.Key % 2] += 1 + trick.Sum(t => CardHelper.GetCardPoints(t.Value));
		trick.Clear();
		turn = winner.Key;
		if (++tricksPlayed < 12) {
			StartCoroutine(BeginTurnAfter(1));
		} else {
			StartCoroutine(EndHand());
		}
	}

	/// <summary>
	/// Of the hand's 72 points, the team that took more than 36 adds the excess to its match total,
	/// doubled in Botifarra; both totals show. Then the next dealer deals, or the match ends.
	/// </summary>
	private IEnumerator EndHand () {
		int multiplier = trump == null ? 2 : 1;
		matchPoints[Array.IndexOf(teamPoints, teamPoints.Max())] += (teamPoints.Max() - 36) * multiplier;
		handsPlayed++;
		int us = localSeat % 2;
		notificationManager.ShowNotification(I18n.T("El teu equip") + ": " + matchPoints[us] + "   "
			+ I18n.T("Equip rival") + ": " + matchPoints[1 - us]);
		dropCardArea.ClearSuitImagesAndScoreText();
		dealer = (dealer + 1) % maxPlayers;
		yield return new WaitForSeconds(3);
		if (!MatchOver()) {
			NextHand();
		} else if (matchPoints[us] != matchPoints[1 - us]) {
			notificationManager.ShowNotification(I18n.T(matchPoints[us] > matchPoints[1 - us] ? "Has guanyat!" : "Has perdut"));
		}
	}

	/// <summary>
	/// The single-player table has no target: it keeps dealing.
	/// </summary>
	protected virtual bool MatchOver () {
		return false;
	}

	/// <summary>
	/// Whether card beats the winning card: higher in its suit, or a trump over another suit.
	/// </summary>
	public bool Beats (string card, string winning) {
		if (card[0] == winning[0]) {
			return CardHelper.CompareCards(card, winning) == 1;
		}
		return trump.HasValue && CardHelper.GetCardSuit(card) == trump.Value;
	}

	/// <summary>
	/// The seat and card winning the trick so far.
	/// </summary>
	public KeyValuePair<int, string> Winning () {
		KeyValuePair<int, string> winning = trick[0];
		foreach (KeyValuePair<int, string> played in trick.Skip(1)) {
			if (Beats(played.Value, winning.Value)) {
				winning = played;
			}
		}
		return winning;
	}

	/// <summary>
	/// The cards the player in turn may play: the led suit when held; while the rivals win, a card
	/// that beats them when held (a higher one of the led suit, else a trump); in Obligada (variant
	/// 1), when none can take the trick, the lowest.
	/// </summary>
	public List<string> AllowedCards (List<string> cards) {
		if (trick.Count == 0) {
			return cards;
		}
		KeyValuePair<int, string> winning = Winning();
		char led = trick[0].Value[0];
		List<string> allowed = cards.Where(c => c[0] == led).ToList();
		if (allowed.Count == 0) {
			allowed = cards;
		}
		List<string> beating = allowed.Where(c => Beats(c, winning.Value)).ToList();
		if (winning.Key % 2 != turn % 2 && beating.Count > 0) {
			allowed = beating;
		}
		if (variant == 1 && beating.Count == 0) {
			string lowest = CardHelper.GetMinorCard(allowed.ToArray());
			allowed = allowed.Where(c => CardHelper.CompareCards(c, lowest) == 0).ToList();
		}
		return allowed;
	}

	/// <summary>
	/// A computer player's card: Novato (0) any allowed card, Avanzado (1) the lowest, Maestro (2)
	/// the lowest that takes the trick, else the lowest.
	/// </summary>
	public string ChooseCard (List<string> cards, int skill) {
		List<string> allowed = AllowedCards(cards);
		if (skill == 0) {
			return allowed[Random.Range(0, allowed.Count)];
		}
		if (skill == 2 && trick.Count > 0) {
			string[] taking = allowed.Where(c => Beats(c, Winning().Value)).ToArray();
			if (taking.Length > 0) {
				return CardHelper.GetMinorCard(taking);
			}
		}
		return CardHelper.GetMinorCard(allowed.ToArray());
	}
}

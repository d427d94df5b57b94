/*
 * Plays the networked table on GameManager's rules. Start asks the server for the room's live info
 * instead of seating computer players, and the handlers attached in OnEnable feed join, leave,
 * message and pause notices into the game. Until four users are known, only the waiting count
 * changes; after that each client seats its list, and the owner deals by sending a shuffled deck.
 * Other seats' trump choices and cards are buffered in received and taken out by the Receive
 * coroutine, which replaces the computer player's turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

/// <summary>
/// The online table: the room's users play, seated in join order. When the room fills, its owner
/// marks it in play and deals; moves and trump choices go to the room as "sender|kind|value"
/// messages, which every player receives, the sender too.
/// </summary>
public class MultiPlayerGameManager : GameManager {
	/// <summary>
	/// This is static, so it must hold the room before Start runs. Start and ShowPlayers read its
	/// id and owner.
	/// </summary>
	public static RoomData roomData;
	public static event Action gamePaused;

	public MyNotifyListener notifyListener;
	public MyRoomRequestListener roomRequestListener;
	public GameObject waitingPanel;
	public GameObject gameUi;

	private WarpClient myGame;
	private string localName;
	private string target;
	private List<string> users = new List<string>();
	/// <summary>
	/// Holds other senders' messages until a Receive for their kind and seat takes them, since a
	/// message can arrive before its turn begins.
	/// </summary>
	private readonly List<string[]> received = new List<string[]>();

	protected override void Start () {
		myGame = AppWarpManager.instance.client;
		localName = PlayerPrefs.GetString(Main.nickKey, "Player");
		waitingPanel.transform.Find("WaitingText").GetComponent<Text>().text = I18n.T("Esperant jugadors...");
		// The reply comes through GetLiveRoomInfoDone, which OnEnable attached, and Unity calls
		// OnEnable before Start.
		myGame.GetLiveRoomInfo(roomData.getId());
	}

	void OnEnable () {
		notifyListener.userJoinedRoom += UserJoinedRoom;
		notifyListener.userLeftRoom += UserLeftRoom;
		notifyListener.updatePeersReceived += UpdatePeersReceived;
		notifyListener.userPaused += UserPaused;
		notifyListener.userResumed += UserResumed;
		roomRequestListener.getLiveRoomInfoDone += GetLiveRoomInfoDone;
	}

	void OnDisable () {
		notifyListener.userJoinedRoom -= UserJoinedRoom;
		notifyListener.userLeftRoom -= UserLeftRoom;
		notifyListener.updatePeersReceived -= UpdatePeersReceived;
		notifyListener.userPaused -= UserPaused;
		notifyListener.userResumed -= UserResumed;
		roomRequestListener.getLiveRoomInfoDone -= GetLiveRoomInfoDone;
	}

	private void GetLiveRoomInfoDone (LiveRoomInfoEvent eventObj) {
		// Room properties come back as objects and are parsed from their text, so a value that is
		// not a number throws.
		variant = int.Parse(eventObj.getProperties()[Main.preferredVariantKey].ToString());
		target = Main.scoreStrings[int.Parse(eventObj.getProperties()[Main.preferredScoreKey].ToString())];
		// Union keeps any users UserJoinedRoom already added, without duplicates, in case a join
		// notice came before this reply.
		users = eventObj.getJoinedUsers().Union(users).ToList();
		ShowPlayers();
	}

	private void UserJoinedRoom (RoomData room, string username) {
		if (!users.Contains(username)) {
			users.Add(username);
		}
		notificationManager.ShowNotification(string.Format(I18n.T("{0} ha entrat a la sala"), username));
		ShowPlayers();
	}

	/// <summary>
	/// Shows how many users wait in the room; the match starts when the room is full.
	/// </summary>
	private void ShowPlayers () {
		waitingPanel.transform.Find("PlayersText").GetComponent<Text>().text = string.Format(I18n.T("Jugadors a la sala: {0}"), users.Count);
		// participants is no longer empty once seated, so later join notices or info replies never
		// seat the table twice.
		if (users.Count < maxPlayers || participants.Count > 0) {
			return;
		}
		waitingPanel.SetActive(false);
		participants = users.Select(u => new Participant { name = u }).ToList();
		localParticipant = participants.Find(p => p.name == localName);
		dropCardArea.SetAreas(localParticipant, participants);
		// Only the owner deals; the other clients wait for its deck message.
		if (roomData.getRoomOwner() == localName) {
			myGame.UpdateRoomProperties(roomData.getId(), new Dictionary<string, object> { { Main.matchStateKey, MatchState.InPlay } }, null);
			NextHand();
		}
	}

	protected override void NextHand () {
		if (roomData.getRoomOwner() == localName) {
			Send("deck", string.Join(",", Shuffle()));
		}
	}

	/// <summary>
	/// The room's target: a total to reach, or "8D", eight hands dealt.
	/// </summary>
	protected override bool MatchOver () {
		// Example: with target "41", the match ends once either team's total reaches 41.
		return target == "8D" ? handsPlayed == 8 : matchPoints.Max() >= int.Parse(target);
	}

	private void Send (string kind, string value) {
		myGame.SendUpdatePeers(Encoding.UTF8.GetBytes(localName + "|" + kind + "|" + value));
	}

	private void UpdatePeersReceived (UpdateEvent eventObj) {
		string[] message = Encoding.UTF8.GetString(eventObj.getUpdate()).Split('|');
		// Deck messages are dealt even from the local sender, so the owner deals through the same
		// path as everyone else.
		if (message[1] == "deck") {
			Deal(message[2].Split(','));
		} else if (message[0] != localName) {
			// The local player's own card and trump messages are dropped here, because PlayCard
			// and ChooseTrump already applied them.
			received.Add(message);
		}
	}

	/// <summary>
	/// Waits for the seat's message of that kind, then uses its value.
	/// </summary>
	private IEnumerator Receive (string kind, int seat, Action<string> use) {
		string[] message;
		// Polls once a frame until a matching message exists. The seat is looked up by order in
		// users, which must match the order of participants.
		while ((message = received.FirstOrDefault(m => m[1] == kind && users.IndexOf(m[0]) == seat)) == null) {
			yield return null;
		}
		received.Remove(message);
		use(message[2]);
	}

	protected override IEnumerator OtherTrump () {
		return Receive("trump", dealer, suit => SetTrump(dealer, int.Parse(suit)));
	}

	protected override IEnumerator OtherTurn () {
		return Receive("card", turn, ShowPlayedCard);
	}

	public override void ChooseTrump (int suit) {
		// Sends only while the panel is open, the same check base.ChooseTrump makes before it
		// acts.
		if (suitSelectionPanel.activeSelf) {
			Send("trump", suit.ToString());
		}
		base.ChooseTrump(suit);
	}

	public override IEnumerator PlayCard (Card card) {
		Send("card", card.id);
		return base.PlayCard(card);
	}

	private void UserLeftRoom (RoomData room, string username) {
		if (username == localName) {
			return;
		}
		UserLeftGui userLeftGui = new GameObject("UserLeftGui").AddComponent<UserLeftGui>();
		userLeftGui.text = string.Format(I18n.T("{0} ha marxat de la sala. La partida no pot continuar"), username);
		userLeftGui.roomId = roomData.getId();
	}

	private void UserPaused (string username) {
		isPaused = true;
		if (gamePaused != null) {
			gamePaused();
		}
		notificationManager.ShowNotification(string.Format(I18n.T("S'ha perdut la connexió amb {0}. Intentant reconnectar..."), username));
	}

	private void UserResumed (string username) {
		isPaused = false;
		gameUi.SetActive(true);
	}
}

/*
 * Acts as one more player for the tests: it owns a WarpClient and is that client's connection,
 * zone, room and notification listener. Each action calls the client and then client.Update(), so
 * the matching callback has filled connected, roomId or info before the method returns. Messages
 * from other clients are kept in messages as decoded strings. The constructor adds the Peer to
 * Table.peers, through which Frames updates every Peer's client once per frame.
 */
using System.Collections.Generic;
using System.Text;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

/// <summary>
/// Another player: a second client object of the stand-in, driven by the test.
/// </summary>
public class Peer : ConnectionRequestListener, ZoneRequestListener, RoomRequestListener, NotifyListener {
	public readonly WarpClient client = new WarpClient();
	public readonly string name;
	public readonly List<string> messages = new List<string>();
	public bool connected;
	public string roomId;
	public LiveRoomInfoEvent info;

	public Peer (string name) {
		this.name = name;
		client.AddConnectionRequestListener(this);
		client.AddZoneRequestListener(this);
		client.AddRoomRequestListener(this);
		client.AddNotificationListener(this);
		client.Connect(name);
		client.Update();
		Table.peers.Add(this);
	}

	/// <summary>
	/// The room allows four users and stores variant 1, score 2, the password and the match state,
	/// with one space as the default password. roomId is set by onCreateRoomDone during the Update,
	/// and the creator then joins its own room.
	/// </summary>
	public Peer CreateRoom (string room, string password = " ", MatchState state = MatchState.Waiting) {
		client.CreateRoom(room, name, 4, new Dictionary<string, object> {
			{ Main.preferredVariantKey, 1 }, { Main.preferredScoreKey, 2 }, { Main.passwordKey, password }, { Main.matchStateKey, state }
		});
		client.Update();
		return Join(roomId);
	}

	public Peer Join (string id) {
		client.JoinRoom(id);
		client.SubscribeRoom(id);
		client.Update();
		// Returning this lets calls chain, as in new Peer("Bob").Join(id).
		return this;
	}

	public LiveRoomInfoEvent Info (string id) {
		client.GetLiveRoomInfo(id);
		client.Update();
		// info is whatever the last live room info callback delivered.
		return info;
	}

	public void Send (string kind, string value) {
		// There is no Update here, so the message goes out on a later Update, such as the ones
		// Frames runs.
		client.SendUpdatePeers(Encoding.UTF8.GetBytes(name + "|" + kind + "|" + value));
	}

	public void onConnectDone (ConnectEvent eventObj) { connected = eventObj.getResult() == 0; }
	public void onDisconnectDone (ConnectEvent eventObj) { }
	public void onCreateRoomDone (RoomEvent eventObj) { roomId = eventObj.getData().getId(); }
	public void onGetMatchedRoomsDone (MatchedRoomsEvent eventObj) { }
	public void onJoinRoomDone (RoomEvent eventObj) { }
	public void onSubscribeRoomDone (RoomEvent eventObj) { }
	public void onGetLiveRoomInfoDone (LiveRoomInfoEvent eventObj) { info = eventObj; }
	public void onUserJoinedRoom (RoomData roomData, string username) { }
	public void onUserLeftRoom (RoomData roomData, string username) { }
	public void onChatReceived (ChatEvent eventObj) { }
	public void onUpdatePeersReceived (UpdateEvent eventObj) { messages.Add(Encoding.UTF8.GetString(eventObj.getUpdate())); }
	public void onUserPaused (string locid, bool isLobby, string username) { }
	public void onUserResumed (string locid, bool isLobby, string username) { }
}

/*
 * Each callback of the client's NotifyListener interface is passed straight to the matching event.
 * MultiPlayerGameManager attaches to these events in OnEnable and detaches in OnDisable.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

/// <summary>
/// One handler type per event, matching the client's callback arguments except for the pause and
/// resume ones.
/// </summary>
public delegate void ChatReceivedEventHandler(ChatEvent eventObj);
public delegate void UserJoinedRoomEventHandler(RoomData roomData, string username);
public delegate void UserLeftRoomEventHandler(RoomData roomData, string username);
public delegate void UpdatePeersReceivedEventHandler(UpdateEvent eventObj);
public delegate void UserPausedEventHandler(string username);
public delegate void UserResumedEventHandler(string username);

/// <summary>
/// Added to the client on Start and removed when destroyed; raises what the server tells about
/// the room as events.
/// </summary>
public class MyNotifyListener : MonoBehaviour, NotifyListener {
	public event ChatReceivedEventHandler chatReceived;
	public event UserJoinedRoomEventHandler userJoinedRoom;
	public event UserLeftRoomEventHandler userLeftRoom;
	public event UpdatePeersReceivedEventHandler updatePeersReceived;
	public event UserPausedEventHandler userPaused;
	public event UserResumedEventHandler userResumed;

	void Start () {
		AppWarpManager.instance.client.AddNotificationListener(this);
	}

	void OnDestroy () {
		AppWarpManager.instance.client.RemoveNotificationListener(this);
	}

	public void onChatReceived (ChatEvent eventObj) {
		// An event with no subscriber is null, so this check keeps an unheard notice from
		// throwing.
		if (chatReceived != null) chatReceived(eventObj);
	}

	public void onUserJoinedRoom (RoomData roomData, string username) {
		if (userJoinedRoom != null) userJoinedRoom(roomData, username);
	}

	public void onUserLeftRoom (RoomData roomData, string username) {
		if (userLeftRoom != null) userLeftRoom(roomData, username);
	}

	public void onUpdatePeersReceived (UpdateEvent eventObj) {
		if (updatePeersReceived != null) updatePeersReceived(eventObj);
	}

	/// <summary>
	/// locid and isLobby are dropped, so subscribers only learn the user's name.
	/// </summary>
	public void onUserPaused (string locid, bool isLobby, string username) {
		if (userPaused != null) userPaused(username);
	}

	public void onUserResumed (string locid, bool isLobby, string username) {
		if (userResumed != null) userResumed(username);
	}
}

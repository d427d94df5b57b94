/*
 * Passes the client's room replies for join, subscribe and live room info on to events. Each event
 * is raised only when it has a subscriber.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

public delegate void JoinRoomDoneEventHandler(RoomEvent eventObj);
public delegate void SubscribeRoomDoneEventHandler(RoomEvent eventObj);
/// <summary>
/// Three handler types, one for each event.
/// </summary>
public delegate void GetLiveRoomInfoDoneEventHandler(LiveRoomInfoEvent eventObj);

/// <summary>
/// Added to the client on Start and removed when destroyed; raises the client's room answers as
/// events.
/// </summary>
public class MyRoomRequestListener : MonoBehaviour, RoomRequestListener {
	public event JoinRoomDoneEventHandler joinRoomDone;
	public event SubscribeRoomDoneEventHandler subscribeRoomDone;
	public event GetLiveRoomInfoDoneEventHandler getLiveRoomInfoDone;

	void Start () {
		AppWarpManager.instance.client.AddRoomRequestListener(this);
	}

	void OnDestroy () {
		AppWarpManager.instance.client.RemoveRoomRequestListener(this);
	}

	public void onJoinRoomDone (RoomEvent eventObj) {
		if (joinRoomDone != null) joinRoomDone(eventObj);
	}

	public void onSubscribeRoomDone (RoomEvent eventObj) {
		if (subscribeRoomDone != null) subscribeRoomDone(eventObj);
	}

	/// <summary>
	/// MultiPlayerGameManager reads the room's variant, score key and joined users from this reply.
	/// </summary>
	public void onGetLiveRoomInfoDone (LiveRoomInfoEvent eventObj) {
		if (getLiveRoomInfoDone != null) getLiveRoomInfoDone(eventObj);
	}
}

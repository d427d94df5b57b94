using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

public delegate void RoomCreatedEventHandler(RoomEvent eventObj);
public delegate void GetMatchedRoomsDoneEventHandler(MatchedRoomsEvent eventObj);

/// <summary>
/// Added to the client on Start and removed when destroyed; raises the client's zone answers as
/// events.
/// </summary>
public class MyZoneRequestListener : MonoBehaviour, ZoneRequestListener {
	public event RoomCreatedEventHandler roomCreated;
	public event GetMatchedRoomsDoneEventHandler getMatchedRoomsDone;

	void Start () {
		AppWarpManager.instance.client.AddZoneRequestListener(this);
	}

	void OnDestroy () {
		AppWarpManager.instance.client.RemoveZoneRequestListener(this);
	}

	public void onCreateRoomDone (RoomEvent eventObj) {
		if (roomCreated != null) roomCreated(eventObj);
	}

	public void onGetMatchedRoomsDone (MatchedRoomsEvent eventObj) {
		if (getMatchedRoomsDone != null) getMatchedRoomsDone(eventObj);
	}
}

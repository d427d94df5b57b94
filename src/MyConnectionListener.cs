using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

public delegate void ConnectDoneEventHandler(ConnectEvent eventObj);
public delegate void DisconnectDoneEventHandler(ConnectEvent eventObj);

/// <summary>
/// Added to the client on Start and removed when destroyed; raises the client's connection answers
/// as events.
/// </summary>
public class MyConnectionListener : MonoBehaviour, ConnectionRequestListener {
	public event ConnectDoneEventHandler connectDone;
	public event DisconnectDoneEventHandler disconnectDone;

	void Start () {
		AppWarpManager.instance.client.AddConnectionRequestListener(this);
	}

	void OnDestroy () {
		AppWarpManager.instance.client.RemoveConnectionRequestListener(this);
	}

	public void onConnectDone (ConnectEvent eventObj) {
		if (connectDone != null) connectDone(eventObj);
	}

	public void onDisconnectDone (ConnectEvent eventObj) {
		if (disconnectDone != null) disconnectDone(eventObj);
	}
}

using System;
using com.shephertz.app42.gaming.multiplayer.client.events;

public class MultiPlayerGameManager : GameManager {
	public static RoomData roomData;
	public static event Action gamePaused;
}

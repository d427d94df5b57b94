// Stand-in for the multiplayer cloud client (com.shephertz.app42.gaming.multiplayer.client.WarpClient):
// each request is answered by the in-process WarpServer through the listeners added to the client,
// dispatched from the client's Update(), as the real client's callbacks reach the game.
using System;
using System.Collections.Generic;
using System.Linq;
using App42.Gaming;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client
{
    public class WarpClient
    {
        private static WarpClient instance;
        private readonly Queue<Action> events = new Queue<Action>();
        private readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
        private readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();
        private readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
        private readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();
        private string username;
        private WarpServer.Room room;

        /// <summary>
        /// The keys are ignored in this stub; the client itself stores them for its connection to
        /// the cloud service.
        /// </summary>
        public static void initialize(string apiKey, string secretKey) { }
        public static void setRecoveryAllowance(int maxRecoveryTime) { }

        public static WarpClient GetInstance()
        {
            if (instance == null) instance = new WarpClient();
            return instance;
        }

        public void AddConnectionRequestListener(ConnectionRequestListener listener) { connectionListeners.Add(listener); }
        public void RemoveConnectionRequestListener(ConnectionRequestListener listener) { connectionListeners.Remove(listener); }
        public void AddZoneRequestListener(ZoneRequestListener listener) { zoneListeners.Add(listener); }
        public void RemoveZoneRequestListener(ZoneRequestListener listener) { zoneListeners.Remove(listener); }
        public void AddRoomRequestListener(RoomRequestListener listener) { roomListeners.Add(listener); }
        public void RemoveRoomRequestListener(RoomRequestListener listener) { roomListeners.Remove(listener); }
        public void AddNotificationListener(NotifyListener listener) { notifyListeners.Add(listener); }
        public void RemoveNotificationListener(NotifyListener listener) { notifyListeners.Remove(listener); }

        // Calls back the listeners with what the server has answered since the last call.
        public void Update()
        {
            for (int n = events.Count; n > 0; n--) events.Dequeue()();
        }

        // Forgets its connection and unanswered requests, as the server is reset.
        internal void Forget()
        {
            username = null;
            room = null;
            events.Clear();
        }

        private void Post<T>(List<T> listeners, Action<T> call) { events.Enqueue(() => listeners.ToList().ForEach(call)); }
        private void Notify(Action<NotifyListener> call) { Post(notifyListeners, call); }
        private bool connected { get { return username != null; } }

        private WarpServer.Room Find(string roomId)
        {
            WarpServer.Room found;
            return roomId != null && WarpServer.rooms.TryGetValue(roomId, out found) ? found : null;
        }

        // An empty name, or one already connected, is refused.
        public void Connect(string userName)
        {
            bool ok = !connected && !string.IsNullOrEmpty(userName) && !WarpServer.users.ContainsKey(userName);
            if (ok) WarpServer.users[username = userName] = this;
            Post(connectionListeners, l => l.onConnectDone(new ConnectEvent(ok ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.BAD_REQUEST)));
        }

        public void Disconnect()
        {
            bool ok = connected;
            if (ok)
            {
                if (room != null) LeaveRoom(room.data.getId());
                WarpServer.users.Remove(username);
                username = null;
            }
            Post(connectionListeners, l => l.onDisconnectDone(new ConnectEvent(ok ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.BAD_REQUEST)));
        }

        public void CreateRoom(string name, string owner, int maxUsers, Dictionary<string, object> tableProperties)
        {
            RoomData data = connected ? WarpServer.Create(name, owner, maxUsers, tableProperties).data : null;
            Post(zoneListeners, l => l.onCreateRoomDone(new RoomEvent(data != null ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.BAD_REQUEST, data)));
        }

        // An unknown room, or a full one, is refused.
        public void JoinRoom(string roomId)
        {
            WarpServer.Room found = Find(roomId);
            byte result = found == null ? WarpResponseResultCode.RESOURCE_NOT_FOUND
                : !connected || found.users.Count >= found.data.getMaxUsers() ? WarpResponseResultCode.BAD_REQUEST
                : WarpResponseResultCode.SUCCESS;
            if (result == WarpResponseResultCode.SUCCESS)
            {
                string user = username;
                room = found;
                found.users.Add(user);
                found.subscribers.ForEach(c => c.Notify(l => l.onUserJoinedRoom(found.data, user)));
            }
            Post(roomListeners, l => l.onJoinRoomDone(new RoomEvent(result, found == null ? null : found.data)));
        }

        public void SubscribeRoom(string roomId)
        {
            WarpServer.Room found = Find(roomId);
            if (found != null && !found.subscribers.Contains(this)) found.subscribers.Add(this);
            Post(roomListeners, l => l.onSubscribeRoomDone(new RoomEvent(found != null ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.RESOURCE_NOT_FOUND, found == null ? null : found.data)));
        }

        /// <summary>
        /// No onLeaveRoomDone reaches the room listeners here. The client itself answers a leave
        /// request with that callback, which this stub's RoomRequestListener lacks.
        /// </summary>
        public void LeaveRoom(string roomId)
        {
            WarpServer.Room found = Find(roomId);
            string user = username;
            if (found == null || !found.users.Remove(user)) return;
            found.subscribers.Remove(this);
            room = null;
            found.subscribers.ForEach(c => c.Notify(l => l.onUserLeftRoom(found.data, user)));
        }

        // The rooms holding from minUsers to maxUsers users.
        public void GetRoomsInRange(int minUsers, int maxUsers)
        {
            RoomData[] matched = WarpServer.rooms.Values.Where(r => r.users.Count >= minUsers && r.users.Count <= maxUsers).Select(r => r.data).ToArray();
            Post(zoneListeners, l => l.onGetMatchedRoomsDone(new MatchedRoomsEvent(WarpResponseResultCode.SUCCESS, matched)));
        }

        public void GetLiveRoomInfo(string roomId)
        {
            WarpServer.Room found = Find(roomId);
            LiveRoomInfoEvent info = found == null ? new LiveRoomInfoEvent(WarpResponseResultCode.RESOURCE_NOT_FOUND, null, null, null)
                : new LiveRoomInfoEvent(WarpResponseResultCode.SUCCESS, found.data, found.users.ToArray(), new Dictionary<string, object>(found.properties));
            Post(roomListeners, l => l.onGetLiveRoomInfoDone(info));
        }

        /// <summary>
        /// The client answers with onUpdatePropertyDone and tells the room's subscribers of the
        /// change. This stub only changes the stored properties and posts no callback.
        /// </summary>
        public void UpdateRoomProperties(string roomId, Dictionary<string, object> tableProperties, List<string> removeArray)
        {
            WarpServer.Room found = Find(roomId);
            if (found == null) return;
            foreach (KeyValuePair<string, object> p in tableProperties) found.properties[p.Key] = p.Value;
            if (removeArray != null) removeArray.ForEach(k => found.properties.Remove(k));
        }

        // To everyone subscribed to the sender's room, the sender too.
        public void SendChat(string message)
        {
            // The client would also send its chat listener onSendChatDone; this stub posts no
            // reply to the sender's request.
            WarpServer.Room found = room;
            string user = username;
            if (found != null) found.subscribers.ForEach(c => c.Notify(l => l.onChatReceived(new ChatEvent(user, message, found.data.getId()))));
        }

        public void SendUpdatePeers(byte[] update)
        {
            if (room != null) room.subscribers.ForEach(c => c.Notify(l => l.onUpdatePeersReceived(new UpdateEvent(update))));
        }

        // The server's side of a lost connection and its recovery: the room's other users are told
        // that this user is paused, then resumed.
        public void DropConnection() { Tell((l, id, user) => l.onUserPaused(id, false, user)); }
        public void RecoverConnection() { Tell((l, id, user) => l.onUserResumed(id, false, user)); }

        private void Tell(Action<NotifyListener, string, string> call)
        {
            WarpServer.Room found = room;
            string user = username;
            if (found != null) found.subscribers.Where(c => c != this).ToList().ForEach(c => c.Notify(l => call(l, found.data.getId(), user)));
        }
    }
}

// Stand-in for the multiplayer cloud client's listener types: the callbacks the client calls back
// from its Update().
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client
{
    public interface ConnectionRequestListener
    {
        void onConnectDone(ConnectEvent eventObj);
        void onDisconnectDone(ConnectEvent eventObj);
    }

    public interface ZoneRequestListener
    {
        void onCreateRoomDone(RoomEvent eventObj);
        void onGetMatchedRoomsDone(MatchedRoomsEvent eventObj);
    }

    public interface RoomRequestListener
    {
        void onJoinRoomDone(RoomEvent eventObj);
        void onSubscribeRoomDone(RoomEvent eventObj);
        void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj);
    }

    /// <summary>
    /// The client's own NotifyListener declares more callbacks, such as room creation and private
    /// chat, which this stub leaves out and never calls.
    /// </summary>
    public interface NotifyListener
    {
        void onUserJoinedRoom(RoomData eventObj, string username);
        void onUserLeftRoom(RoomData eventObj, string username);
        void onChatReceived(ChatEvent eventObj);
        void onUpdatePeersReceived(UpdateEvent eventObj);
        void onUserPaused(string locid, bool isLobby, string username);
        void onUserResumed(string locid, bool isLobby, string username);
    }
}

namespace com.shephertz.app42.gaming.multiplayer.client.command
{
    public static class WarpResponseResultCode
    {
        public const byte SUCCESS = 0;
        public const byte RESOURCE_NOT_FOUND = 2;
        public const byte BAD_REQUEST = 4;
    }
}

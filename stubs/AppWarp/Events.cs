// Stand-in for the multiplayer cloud client's event objects (com.shephertz.app42.gaming.multiplayer.client.events).
using System.Collections.Generic;

namespace com.shephertz.app42.gaming.multiplayer.client.events
{
    public class RoomData
    {
        private readonly string id, owner, name;
        private readonly int maxUsers;
        public RoomData(string id, string owner, string name, int maxUsers) { this.id = id; this.owner = owner; this.name = name; this.maxUsers = maxUsers; }
        public string getId() { return id; }
        public string getRoomOwner() { return owner; }
        public string getName() { return name; }
        public int getMaxUsers() { return maxUsers; }
    }

    public class ConnectEvent
    {
        private readonly byte result;
        public ConnectEvent(byte result) { this.result = result; }
        public byte getResult() { return result; }
    }

    public class RoomEvent : ConnectEvent
    {
        private readonly RoomData data;
        public RoomEvent(byte result, RoomData data) : base(result) { this.data = data; }
        public RoomData getData() { return data; }
    }

    public class MatchedRoomsEvent : ConnectEvent
    {
        private readonly RoomData[] rooms;
        public MatchedRoomsEvent(byte result, RoomData[] rooms) : base(result) { this.rooms = rooms; }
        public RoomData[] getRoomsData() { return rooms; }
    }

    public class LiveRoomInfoEvent : RoomEvent
    {
        private readonly string[] users;
        private readonly Dictionary<string, object> properties;

        public LiveRoomInfoEvent(byte result, RoomData data, string[] users, Dictionary<string, object> properties) : base(result, data)
        {
            this.users = users;
            this.properties = properties;
        }

        public string[] getJoinedUsers() { return users; }
        public Dictionary<string, object> getProperties() { return properties; }
    }

    public class ChatEvent
    {
        private readonly string sender, message, locationId;
        public ChatEvent(string sender, string message, string locationId) { this.sender = sender; this.message = message; this.locationId = locationId; }
        public string getSender() { return sender; }
        public string getMessage() { return message; }
        public string getLocationId() { return locationId; }
    }

    public class UpdateEvent
    {
        private readonly byte[] update;
        public UpdateEvent(byte[] update) { this.update = update; }
        public byte[] getUpdate() { return update; }
    }
}

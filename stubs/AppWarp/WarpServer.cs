// Stand-in for the App42 multiplayer cloud: an in-process server of users and rooms shared by every
// WarpClient of the process, so a second client object can act as another player.
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace App42.Gaming
{
    public static class WarpServer
    {
        internal class Room
        {
            public RoomData data;
            public Dictionary<string, object> properties;
            public readonly List<string> users = new List<string>();
            public readonly List<WarpClient> subscribers = new List<WarpClient>();
        }

        internal static readonly Dictionary<string, WarpClient> users = new Dictionary<string, WarpClient>();
        internal static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        private static int nextId;

        internal static Room Create(string name, string owner, int maxUsers, Dictionary<string, object> properties)
        {
            string id = (++nextId).ToString();
            Room room = new Room { data = new RoomData(id, owner, name, maxUsers), properties = new Dictionary<string, object>(properties) };
            rooms[id] = room;
            return room;
        }

        // A new server: no users, no rooms.
        public static void Reset()
        {
            foreach (WarpClient client in users.Values) client.Forget();
            WarpClient.GetInstance().Forget();
            users.Clear();
            rooms.Clear();
        }
    }
}

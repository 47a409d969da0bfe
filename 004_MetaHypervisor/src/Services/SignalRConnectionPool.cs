/*
 * Keeps the live SignalR connection ids for each hub, keyed by hub name, so hubs can ask how many
 * clients a hub has. The list for a hub name is created on its first add and is never removed. An
 * emptied list therefore still counts toward HasConnections. Each list is locked while ids are
 * added or removed.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MetaHypervisor.Services
{
    public class SignalRConnectionPool()
    {
        private readonly ConcurrentDictionary<string, List<string>> _connectionDictionary = new();

        public bool HasConnections => _connectionDictionary.Count > 0;

        public bool HasConnectionsWithHub(string hubName)
        {
            bool exists = _connectionDictionary.TryGetValue(hubName, out var connections);

            if (exists == false) return false;

            return connections!.Count != 0;
        }

        public void AddConnection(string hubName, string connectionId)
        {
            // GetOrAdd creates an empty list the first time a hub name is seen. List<string> is
            // not thread-safe, so every change to it goes through the lock.
            var connections = _connectionDictionary.GetOrAdd(hubName, _ => []);

            lock (connections)
            {
                // Duplicate ids are kept. Adding the same id twice needs two removals to clear it.
                connections.Add(connectionId);
            }
        }

        public void RemoveConnection(string hubName, string connectionId)
        {
            bool exists = _connectionDictionary.TryGetValue(hubName, out var connections);

            if (exists == false) return;

            lock (connections!)
            {
                // List.Remove drops only the first matching id. An unknown id leaves the list
                // unchanged.
                connections.Remove(connectionId);
            }
        }

        public int GetHubConnectionCount(string hubName)
        {
            bool exists = _connectionDictionary.TryGetValue(hubName, out var connections);

            // An unknown hub name gives 0, the same count as a hub whose clients have all
            // disconnected.
            if (exists) return connections!.Count;

            return 0;
        }

    }
}

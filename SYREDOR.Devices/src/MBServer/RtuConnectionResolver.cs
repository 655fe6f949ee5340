/*
 * Keeps one static map from port number to RtuConnection, so every caller asking for the same port
 * gets the same object and the same serial port. Entries are never removed.
 */
using System.Collections.Generic;

namespace SYREDOR.MBServer
{
    /// <summary>
    /// Выдает соединение по номеру порта. Устройства на одном порту делят одно соединение.
    /// </summary>
    public static class RtuConnectionResolver
    {
        private static readonly Dictionary<int, RtuConnection> _connections = new Dictionary<int, RtuConnection>();

        public static RtuConnection CreateRtuConnectionByPortNum(int portNum)
        {
            // The lock makes lookup and insert one step, so two threads cannot create two
            // connections for one port.
            lock (_connections)
            {
                if (!_connections.TryGetValue(portNum, out RtuConnection connection))
                {
                    connection = new RtuConnection(portNum);
                    _connections.Add(portNum, connection);
                }
                return connection;
            }
        }
    }
}

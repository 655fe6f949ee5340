/*
 * Adjusts serial connections that RtuConnectionResolver returns for a port number: it raises a
 * port's receive timeout, and it reopens ports that are already open so their current settings
 * take effect.
 */
using System.Collections.Generic;
using System.Linq;
using SYREDOR.MBServer;

namespace Unicon.Common.Connection
{
    /// <summary>
    /// Настройка соединений, выданных RtuConnectionResolver.
    /// </summary>
    public class RtuConnectionService : IRtuConnectionService
    {
        public void SetMaxTimeoutIfLess(int portNum, int timeout)
        {
            RtuConnection connection = RtuConnectionResolver.CreateRtuConnectionByPortNum(portNum);
            if (connection.ReceiveTimeout < timeout)
            {
                connection.ReceiveTimeout = timeout;
            }
        }

        public void TryUpdateExistingPortsConfiguration(List<string> ports)
        {
            foreach (string port in ports)
            {
                // Only the digits of a port name are kept, so "COM12" gives port 12; a name with
                // no digits is skipped.
                string digits = new string(port.Where(char.IsDigit).ToArray());
                if (digits.Length == 0) continue;
                RtuConnection connection = RtuConnectionResolver.CreateRtuConnectionByPortNum(int.Parse(digits));
                // Ports that are closed are left closed; only open ones are closed and opened
                // again.
                if (connection.Opened)
                {
                    connection.Close();
                    connection.Open();
                }
            }
        }
    }
}

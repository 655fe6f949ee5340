/*
 * Wraps one serial port used for Modbus RTU exchange. Open builds and opens the port from the
 * current settings, Close releases it, and Opened reports whether a live, open port is held. Port
 * number 0 means no port is set, so Open fails. Stream reads the held port, so it can only be used
 * after a successful Open.
 */
using System.IO;
using System.IO.Ports;

namespace SYREDOR.MBServer
{
    /// <summary>
    /// Последовательный порт, через который идет обмен Modbus RTU. Номер порта 0 - порт не задан.
    /// </summary>
    public class RtuConnection
    {
        /// <summary>
        /// Null whenever the connection is closed or the last Open failed; Opened and Close both
        /// rely on this.
        /// </summary>
        private SerialPort _port;

        public RtuConnection(int portNum)
        {
            this.PortNum = portNum;
        }

        public int PortNum { get; private set; }

        /// <summary>
        /// Baud rate and timeout are read only inside Open, so changes reach the port only after
        /// Close and a new Open. The timeout, in milliseconds, is used for both reads and writes.
        /// </summary>
        public int BaudeRate { get; set; } = 115200;

        public int ReceiveTimeout { get; set; } = 500;

        public bool Opened => this._port != null && this._port.IsOpen;

        public Stream Stream => this._port.BaseStream;

        /// <summary>
        /// Открывает порт COM{PortNum}; при неудаче порт остается закрытым.
        /// </summary>
        public bool Open()
        {
            // A connection that is already open returns true without reopening, so several devices
            // sharing it can each call Open.
            if (this.Opened) return true;
            if (this.PortNum == 0) return false;
            try
            {
                // The port name is built from the number (3 gives "COM3"), with 8 data bits, no
                // parity and one stop bit.
                this._port = new SerialPort("COM" + this.PortNum, this.BaudeRate, Parity.None, 8, StopBits.One)
                {
                    ReadTimeout = this.ReceiveTimeout,
                    WriteTimeout = this.ReceiveTimeout
                };
                this._port.Open();
            }
            catch (IOException)
            {
                // A busy or missing port leaves _port null, so Opened is false and a later Open
                // tries again.
                this._port = null;
            }
            catch (System.UnauthorizedAccessException)
            {
                this._port = null;
            }
            return this.Opened;
        }

        public void Close()
        {
            if (this._port != null)
            {
                this._port.Close();
                // Dropping the reference makes Opened false and lets the next Open build a new
                // port with the current settings.
                this._port = null;
            }
        }
    }
}

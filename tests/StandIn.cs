using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using SYREDOR.MBServer;
using Unicon.Common.Logging;
using Xunit;

namespace SYREDOR.Tests
{
    /// <summary>
    /// The device stand-in of the run (stubs/DeviceSimulator on 127.0.0.1, free ports), killed at
    /// the end with the main window closed; the exchange log goes to a temporary folder.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public const string MR761 = "MR 761 1 2 3 3.16 X E:KRZA761 T8N4D40R35";

        public const string KRZA = "K-RZA 1 2 3 4 50.06";

        private readonly Process _process;
        private readonly Process _krzaProcess;

        public StandIns()
        {
            Logger.LogDirectory = Path.Combine(Path.GetTempPath(), "syredor-tests-" + Guid.NewGuid().ToString("N"));
            this._process = Start($"--identity \"{MR761}\" --port-reply \"PORT 0\"", out int tcp, out int rtu);
            this.Tcp = tcp;
            this.Rtu = rtu;
            this.Files = Path.Combine(Logger.LogDirectory, "files");
            this._krzaProcess = Start($"--identity \"{KRZA}\" --files \"{this.Files}\"", out tcp, out rtu);
            this.KrzaTcp = tcp;
        }

        /// <summary>
        /// Ports of device 1, an MR761 3.16 with connection port TCP/IP: Modbus TCP, RTU over TCP
        /// </summary>
        public int Tcp { get; }
        public int Rtu { get; }

        /// <summary>
        /// Modbus TCP port of device 1, a Контроль РЗА 50.06 whose file store is the folder Files
        /// </summary>
        public int KrzaTcp { get; }
        public string Files { get; }

        private static Process Start(string options, out int tcp, out int rtu)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceSimulator.exe");
            Process process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" --tcp-port 0 --rtu-port 0 {options}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Match ports = Regex.Match(process.StandardOutput.ReadLine() ?? string.Empty, @"listening tcp=(\d+) rtu=(\d+)");
            if (!ports.Success) throw new InvalidOperationException("The stand-in did not start");
            tcp = int.Parse(ports.Groups[1].Value);
            rtu = int.Parse(ports.Groups[2].Value);
            return process;
        }

        /// <summary>
        /// A Modbus link over a socket to port of a stand-in
        /// </summary>
        public static Modbus Connect(int port, ModbusType type, int timeout = 1000)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
            {
                ReceiveTimeout = timeout,
                NoDelay = true
            };
            socket.Connect(IPAddress.Loopback, port);
            var modbus = new Modbus();
            modbus.SetNetworkConnection(socket, type);
            return modbus;
        }

        public void Dispose()
        {
            try
            {
                Ui.Stop();
            }
            finally
            {
                foreach (Process process in new[] { this._process, this._krzaProcess })
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                if (Directory.Exists(Logger.LogDirectory)) Directory.Delete(Logger.LogDirectory, true);
            }
        }
    }

    /// <summary>
    /// Records what the program sends to the stand-in: a relay for one connection in between
    /// </summary>
    public sealed class Relay
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly MemoryStream _sent = new MemoryStream();

        public Relay(int target)
        {
            this._listener.Start();
            new Thread(() => Pump(() =>
            {
                using (TcpClient client = this._listener.AcceptTcpClient())
                using (var device = new TcpClient("127.0.0.1", target))
                {
                    this._listener.Stop();
                    NetworkStream fromProgram = client.GetStream(), toDevice = device.GetStream();
                    new Thread(() => Pump(() => toDevice.CopyTo(fromProgram))) { IsBackground = true }.Start();
                    var buffer = new byte[512];
                    int read;
                    while ((read = fromProgram.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lock (this._sent) this._sent.Write(buffer, 0, read);
                        toDevice.Write(buffer, 0, read);
                    }
                    this.Closed = true;
                }
            })) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)this._listener.LocalEndpoint).Port;

        /// <summary>
        /// The program has closed its end of the connection
        /// </summary>
        public bool Closed { get; private set; }

        public byte[] Sent
        {
            get
            {
                lock (this._sent) return this._sent.ToArray();
            }
        }

        /// <summary>
        /// Runs a transfer until either side closes
        /// </summary>
        private static void Pump(Action transfer)
        {
            try
            {
                transfer();
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<StandIns>
    {
    }
}

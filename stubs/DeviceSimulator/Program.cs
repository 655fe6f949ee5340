// Stand-in for a relay-protection device on Modbus, made for manual checks and tests of SYREDOR.
// It is NOT a rebuild of the real device and knows nothing of its firmware: it answers from its
// own memory (holding registers and coils, zero until written), with no canned replies. Only the
// version reply, the port reply and the graphic-editor word are put into that memory at start-up.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace SYREDOR.DeviceSimulator
{
    /// <summary>
    /// Точка входа: разбор командной строки, заполнение памяти, запуск двух слушателей
    /// (Modbus TCP и Modbus RTU поверх TCP) на 127.0.0.1. Работает, пока процесс не убьют.
    /// </summary>
    public static class Program
    {
        #region [Адреса]
        private const ushort IDENTITY_START = 0x500;
        private const int IDENTITY_WORDS = 0x20;
        private const ushort PORT_START = 0x520;
        private const int PORT_WORDS = 0x08;
        private const ushort GE_ADDRESS = 0x528;
        #endregion [Адреса]

        private const string USAGE =
            "usage: mono DeviceSimulator.exe [--tcp-port N] [--rtu-port N] [--number N]\n" +
            "                                [--identity \"TEXT\"] [--port-reply \"TEXT\"] [--ge N] [--files DIR]\n" +
            "  --tcp-port N      Modbus TCP port (0 = any free port), default 502\n" +
            "  --rtu-port N      Modbus RTU-over-TCP port (0 = any free port), default 503\n" +
            "  --number N        slave address (device number), default 1\n" +
            "  --identity TEXT   version reply, words 0x500..0x51F\n" +
            "  --port-reply TEXT port reply, words 0x520..0x527, default \"PORT 1\"\n" +
            "  --ge N            word 0x528 (graphic editor flag), default 0\n" +
            "  --files DIR       folder of the device file store (requests at 0xE000)\n" +
            "Listens on 127.0.0.1 only; prints \"listening tcp=<port> rtu=<port>\" when ready.";

        /// <summary>
        /// Запуск симулятора
        /// </summary>
        public static int Main(string[] args)
        {
            int tcpPort = 502;
            int rtuPort = 503;
            byte number = 1;
            string identity = string.Empty;
            string portReply = "PORT 1";
            ushort ge = 0;
            string files = null;

            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--tcp-port": tcpPort = ushort.Parse(Program.Value(args, ref i)); break;
                        case "--rtu-port": rtuPort = ushort.Parse(Program.Value(args, ref i)); break;
                        case "--number": number = byte.Parse(Program.Value(args, ref i)); break;
                        case "--identity": identity = Program.Value(args, ref i); break;
                        case "--port-reply": portReply = Program.Value(args, ref i); break;
                        case "--ge": ge = ushort.Parse(Program.Value(args, ref i)); break;
                        case "--files": files = Program.Value(args, ref i); break;
                        case "-h":
                        case "--help":
                            Console.WriteLine(USAGE);
                            return 0;
                        default:
                            throw new ArgumentException("unknown option " + args[i]);
                    }
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine("DeviceSimulator: " + e.Message);
                Console.Error.WriteLine(USAGE);
                return 2;
            }

            SimulatedDevice device = new SimulatedDevice(number);
            device.WriteText(IDENTITY_START, IDENTITY_WORDS, identity);
            device.WriteText(PORT_START, PORT_WORDS, portReply);
            device.WriteRegisters(GE_ADDRESS, new[] { ge });
            if (files != null)
            {
                device.Files = new FileStore(files);
            }

            ModbusListener tcp = new TcpModbusListener(device, new IPEndPoint(IPAddress.Loopback, tcpPort));
            ModbusListener rtu = new RtuOverTcpListener(device, new IPEndPoint(IPAddress.Loopback, rtuPort));
            try
            {
                tcp.Start();
                rtu.Start();
            }
            catch (System.Net.Sockets.SocketException e)
            {
                Console.Error.WriteLine("DeviceSimulator: cannot listen: " + e.Message);
                return 1;
            }

            Console.WriteLine("listening tcp={0} rtu={1}", tcp.Port, rtu.Port);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Значение опции, стоящее за ней в командной строке
        /// </summary>
        private static string Value(string[] args, ref int i)
        {
            if (i + 1 >= args.Length)
            {
                throw new ArgumentException("option " + args[i] + " needs a value");
            }
            i++;
            return args[i];
        }
    }
}

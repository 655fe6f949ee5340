/*
 * Checks the rules the screens rest on, one theory or fact at a time. It covers how DeviceInfo
 * parses the device's version and port replies and picks a device type, how plants map to their
 * shown form and back, and the Modbus CRC. It also covers the word, byte and bit helpers, and a
 * live Modbus exchange with the simulated device. Replies are built with Reply, which packs ASCII
 * into words, high byte first. The class uses the StandIns fixture of the "Program" collection, so
 * xUnit runs it serially with the UI tests and it shares the same simulator ports.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SYREDOR.Devices;
using SYREDOR.MR5;
using SYREDOR.MRUNIVERSAL;
using SYREDOR.MBServer;
using Unicon.Common.Connection;
using Xunit;

namespace SYREDOR.Tests
{
    /// <summary>
    /// The rules the screens rest on: the device's replies, type choice, plants, Modbus, conversions.
    /// </summary>
    [Collection("Program")]
    public class RuleTests
    {
        private readonly StandIns _standIns;

        public RuleTests(StandIns standIns)
        {
            this._standIns = standIns;
        }

        /// <summary>
        /// The reply as the device holds it: two characters a word, the first in the high byte
        /// </summary>
        private static ushort[] Reply(string text, int words) =>
            Common.TOWORDS(Encoding.ASCII.GetBytes(text.PadRight(words * 2, '\0')), true);

        /// <summary>
        /// Each row packs the reply into the given number of words and expects the name, version,
        /// plant, E: name and arc-sensor flag shown. A reply with plant T8N4D18R35 is expected to
        /// yield T8N4D26R35 with ArcSensor true. The 8-word reply is expected to leave version and
        /// plant empty.
        /// </summary>
        [Theory]
        [InlineData(32, "K-RZA 1 2 3 4 50.06", "Контроль РЗА", "50.06", "", null, false)]
        [InlineData(16, "K-RZA 1 2 3 4 50.06", "Контроль РЗА", "50.06", "", null, false)]
        [InlineData(32, "MR 761 1 2 3.16 X E:KRZA761 T8N4D40R35", "MR761", "3.16", "T8N4D40R35", "KRZA761", false)]
        [InlineData(32, StandIns.MR761, "MR761", "3.16", "T8N4D40R35", "KRZA761", false)]
        [InlineData(32, "MR 761 1 2 3 3.16 X E:KRZA761 T8N4D18R35", "MR761", "3.16", "T8N4D26R35", "KRZA761", true)]
        [InlineData(8, "MR 761 3.16", "MR761", "", "", null, false)]
        public void InitVersion_ParsesVersionReply(int words, string reply, string name, string version, string plant,
            string nameFromDevice, bool arcSensor)
        {
            var info = new DeviceInfo();

            info.InitVersion(Reply(reply, words));

            Assert.Equal(new object[] { name, version, plant, nameFromDevice, arcSensor },
                new object[] { info.Name, info.Version, info.Plant, info.NameEltechnicaFromDevice, info.ArcSensor });
        }

        [Theory]
        [InlineData("PORT 0", DeviceInfo.ConnectionPortEnum.TCPIP)]
        [InlineData("PORT 1", DeviceInfo.ConnectionPortEnum.USB)]
        [InlineData("PORT 2:", DeviceInfo.ConnectionPortEnum.RS485)]
        [InlineData("PORT 7", DeviceInfo.ConnectionPortEnum.USB)]
        [InlineData("PORT", DeviceInfo.ConnectionPortEnum.USB)]
        public void InitConnectionPort_ParsesPortReply(string reply, DeviceInfo.ConnectionPortEnum port)
        {
            // Starts from a port that always differs from the expected one, since (n + 1) % 3
            // never equals n, so the assertion passes only if InitConnectionPort set it. An
            // unknown digit and a bare PORT are both expected to give USB.
            var info = new DeviceInfo { ConnectionPort = (DeviceInfo.ConnectionPortEnum)(((int)port + 1) % 3) };

            info.InitConnectionPort(Reply(reply, 8));

            Assert.Equal(port, info.ConnectionPort);
        }

        [Theory]
        [InlineData("MR761", "3.16", nameof(K_RZA_Universal))]
        [InlineData("MR761", "3.08", null)]
        [InlineData("MR761OBR", "3.09", null)]
        [InlineData("MR761OBR", "3.10", nameof(K_RZA_Universal))]
        [InlineData("MR771", "1.20", nameof(K_RZA_Universal))]
        [InlineData("Контроль РЗА", "50.06", nameof(K_RZA))]
        [InlineData("MR999", "1.00", null)]
        public void GetDeviceType_ChoosesByNameAndVersion(string name, string version, string type)
        {
            // ?.Name yields null for rows where no type matches, such as MR761 3.08, MR761OBR 3.09
            // or MR999.
            Assert.Equal(type, new DeviceInfo { Name = name, Version = version }.GetDeviceType()?.Name);
        }

        [Theory]
        [InlineData("MR761", "3.16", true, "T8N4D26R35", "T8N4D18(ОЗ)R35")]
        [InlineData("MR902", "3.00", false, "T16N0D64R43", "A1")]
        public void PsevdoPlant_AndCorrectPlant_AreInverse(string name, string version, bool arcSensor, string plant, string psevdo)
        {
            var info = new DeviceInfo { Name = name, Version = version, ArcSensor = arcSensor, Plant = plant };
            // With an arc sensor, MR761 3.16 plant T8N4D26R35 is shown as T8N4D18(ОЗ)R35, and the
            // MR902 plant is shown as A1.
            Assert.Equal(psevdo, info.PsevdoPlant);

            info.Plant = psevdo;
            // CorrectPlant must turn the shown form back into the stored plant.
            info.CorrectPlant();

            Assert.Equal(plant, info.Plant);
        }

        [Fact]
        public void Crc16_IsModbusCrc()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            // 0x4B37 is the standard CRC-16/MODBUS check value of "123456789"; GetModbusCrc16
            // gives it low byte first, as Modbus frames carry it.
            Assert.Equal(0x4B37, CRC16.CalcCrcFast(data, data.Length));
            Assert.Equal(new byte[] { 0x37, 0x4B }, CRC16.GetModbusCrc16(data));
        }

        /// <summary>
        /// Writes, reads, a coil, an exception reply and a number nobody answers, over each framing
        /// </summary>
        [Theory]
        [InlineData(ModbusType.TCP)]
        [InlineData(ModbusType.TCP_EN)]
        public async Task Modbus_ExchangesWithStandIn(ModbusType type)
        {
            // TCP_EN is run against the port that StandIns describes as RTU over TCP, and each
            // framing writes at its own address.
            int port = type == ModbusType.TCP ? this._standIns.Tcp : this._standIns.Rtu;
            ushort address = type == ModbusType.TCP ? (ushort)0x1000 : (ushort)0x2000;
            using (Modbus modbus = StandIns.Connect(port, type, 300))
            {
                Assert.True(await modbus.WriteAsync("write", 1, address, new ushort[] { 0x1234, 0xABCD }));
                Assert.Equal(new ushort[] { 0x1234, 0xABCD, 0 }, await modbus.ReadAsync("read", 1, address, 3));
                Assert.True(await modbus.WriteCoilAsync("coil", 1, address, true));
                // A zero-register read is expected to draw a Modbus exception reply, surfacing as
                // ModbusException.
                await Assert.ThrowsAsync<ModbusException>(() => modbus.ReadAsync("none", 1, address, 0));
                // Unit 2 gets no answer; with the 300 ms receive timeout set in Connect, the test
                // expects an IOException or a subclass of it, which ThrowsAnyAsync accepts.
                await Assert.ThrowsAnyAsync<IOException>(() => modbus.ReadAsync("other", 2, address, 1));
            }
        }

        [Theory]
        [InlineData("3.16", 3.16)]
        [InlineData("", 0)]
        [InlineData("v1", 0)]
        public void VersionConverter_ReadsLeadingNumber(string text, double version)
        {
            // Only a leading number counts: "v1" gives 0, like the empty string.
            Assert.Equal(version, Common.VersionConverter(text));
        }

        [Theory]
        [InlineData(true, new byte[] { 0x12, 0x34, 0xAB, 0xCD }, 0xAB00)]
        [InlineData(false, new byte[] { 0x34, 0x12, 0xCD, 0xAB }, 0x00CD)]
        public void ToBytesAndToWords_KeepByteOrder(bool hiFirst, byte[] bytes, int oddWord)
        {
            var words = new ushort[] { 0x1234, 0xABCD };
            Assert.Equal(bytes, Common.TOBYTES(words, hiFirst));
            Assert.Equal(words, Common.TOWORDS(bytes, hiFirst));
            // Three bytes still give two words: high first puts the lone 0xAB in the high byte
            // (0xAB00), and low first puts 0xCD in the low byte (0x00CD).
            Assert.Equal(new[] { words[0], (ushort)oddWord }, Common.TOWORDS(bytes.Take(3).ToArray(), hiFirst));
        }

        [Fact]
        public void GetBits_KeepBitsInPlaceAcrossWords()
        {
            // 0x00B6 is binary 1011 0110; keeping bits 1, 2 and 7 in place gives 0x02 + 0x04 +
            // 0x80 = 0x86.
            Assert.Equal(0x0086, Common.GetBits(0x00B6, 1, 2, 7));
            // Bit numbers run on across words, low word first. Bits 14 and 15 are the top of
            // 0x8000 (false, true), and bits 16 and 17 are the bottom of 0x0001 (true, false).
            Assert.Equal(new[] { false, true, true, false }, Common.GetBitsArray(new ushort[] { 0x8000, 0x0001 }, 14, 17));
        }
    }
}

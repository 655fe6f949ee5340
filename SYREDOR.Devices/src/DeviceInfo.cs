/*
 * Describes one connected device by its name, its version and a plant string of letter-count pairs
 * such as "T16N0D64R43", and derives from them counts, display names, feature flags and the device
 * class to load. InitVersion parses the ASCII identification reply into Name, Version and Plant,
 * then flags arc-sensor builds by raising the discrete count by 8. InitConnectionPort parses a
 * separate port reply. The plant is shown through PsevdoPlant, which is a short code for MR902
 * from version 2.1 or an "(ОЗ)" form for arc sensors, and CorrectPlant turns that display form
 * back into the full string. GetDeviceType maps name and version to a type found in
 * DllLoader.DeviceTypes.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Unicon.Common.Connection;

namespace SYREDOR.Devices
{
    /// <summary>
    /// A mutable holder. Most getters recompute from Name, Version and Plant on each read, so they
    /// follow any later change to those properties.
    /// </summary>
    public class DeviceInfo
    {
        public string Name { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        /// <summary>
        /// Holds letter-count pairs whose T, N, D and R counts are read back by CurrentsCount,
        /// VoltagesCount, DiskretsCount and RelaysCount. It can also hold a display form, either an
        /// MR902 code or an "(ОЗ)" string, which CorrectPlant turns back into the full string.
        /// </summary>
        public string Plant { get; set; } = string.Empty;
        public bool ArcSensor { get; set; } = false;
        public bool HaveGraphicEditor { get; set; } = false;

        /// <summary>
        /// Replaces every "MR", so "MR761" becomes "KRZA761" and NameEltechnicaRus then gives
        /// "Контроль РЗА761".
        /// </summary>
        public string NameEltechnica => Name.Replace("MR", "KRZA");
        public string NameEltechnicaRus => this.NameEltechnica.Replace("KRZA", "Контроль РЗА");
        /// <summary>
        /// InitVersion sets this for MR7 replies of 8, 9 or 10 fields, from one field with its
        /// first two characters dropped.
        /// </summary>
        public string NameEltechnicaFromDevice { get; set; }

        public double VersionDouble => Common.VersionConverter(Version);

        public string PsevdoPlant => this.GetPsevdoPlant();

        /// <summary>
        /// True only when both the 'D' and 'R' counts are nonzero. A null or empty Plant gives
        /// false.
        /// </summary>
        public bool HasPlant => DiskretsCount != 0 && RelaysCount != 0;

        public bool HasSignatures => this.GetHasSignatures();

        public int Zcount { get; set; }

        public enum ConnectionPortEnum
        {
            TCPIP = 0,
            USB = 1,
            RS485 = 2
        }

        /// <summary>
        /// A public field that defaults to USB. InitConnectionPort also falls back to USB on any
        /// unknown or unreadable reply.
        /// </summary>
        public ConnectionPortEnum ConnectionPort = ConnectionPortEnum.USB;

        /// <summary>
        /// Reads the digits right after the first 'T' in Plant: "T16N0D64R43" gives 16, and a
        /// missing letter gives 0.
        /// </summary>
        public int CurrentsCount => this.GetCountFromString("T");

        public int VoltagesCount => this.GetCountFromString("N");

        public int DiskretsCount => this.GetCountFromString("D");

        public int RelaysCount => this.GetCountFromString("R");

        /// <summary>
        /// True for an even relay count. 0 counts as even, so a Plant without 'R' also gives true.
        /// </summary>
        public bool IsTwoIp => this.RelaysCount%2 == 0;

        /// <summary>
        /// A case-sensitive prefix test on Name. Unlike GetDeviceType, "mr761" gives false here.
        /// </summary>
        public bool IsMr => this.Name.StartsWith("MR");

        /// <summary>
        /// XmlIgnore keeps this flag out of XmlSerializer output and input.
        /// </summary>
        [XmlIgnore]
        public bool IsAz { get; private set; }

        /// <summary>
        /// Signature support starts at a minimum version per model: 3.05 for MR801, 1.14 for MR771,
        /// 3.09 for MR741/761/762/761OBR and 1 for MR801LDP. Example: MR771 at 1.13 gives false and
        /// at 1.14 gives true. Any other name, with case compared exactly, gives false.
        /// </summary>
        private bool GetHasSignatures()
        {
            double currentVersion = this.VersionDouble;
            switch (Name)
            {
                case "MR801":
                    if (currentVersion >= 3.05)
                    {
                        return true;
                    }

                    break;
                case "MR771":
                    if (currentVersion >= 1.14)
                    {
                        return true;
                    }

                    break;
                case "MR741":
                case "MR761":
                case "MR762":
                case "MR761OBR":
                    if (currentVersion >= 3.09)
                    {
                        return true;
                    }

                    break;
                case "MR801LDP":
                    if (currentVersion >= 1)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// MR902 from version 2.1 uses the fixed code table. Any other device, MR902 below 2.1
        /// included, gets the "(ОЗ)" form only when ArcSensor is set, and null otherwise, which
        /// ToString prints as nothing.
        /// </summary>
        private string GetPsevdoPlant()
        {
            switch (Name)
            {
                case "MR902" when VersionDouble >= 2.1:
                    return this.GetMr902PsevdoPlant();
                default:
                    if (this.ArcSensor)
                    {
                        return this.GetArcSensorPsevdoPlant();
                    }

                    return null;
            }
        }

        /// <summary>
        /// Maps a full plant string to its short code. An unlisted plant gives null, while
        /// "T16N0D24R19" maps to an empty code.
        /// </summary>
        private string GetMr902PsevdoPlant()
        {
            switch (this.Plant)
            {
                case "T16N0D64R43":
                    return "A1";
                case "T24N0D40R35":
                    return "A2";
                case "T24N0D24R51":
                    return "A3";
                case "T24N0D32R43":
                    return "A4";
                case "T12N4D64R43":
                    return "A8";
                case "T16N0D24R19":
                    return "";
            }

            return null;
        }

        /// <summary>
        /// The inverse of GetMr902PsevdoPlant, used by CorrectPlant. Both "M3" and "" give
        /// "T16N0D24R19". Any other value, an already full string included, comes back unchanged,
        /// so repeated calls keep the same result.
        /// </summary>
        private string GetMr902Plant()
        {
            switch (this.Plant)
            {
                case "A1":
                    return "T16N0D64R43";
                case "A2":
                    return "T24N0D40R35";
                case "A3":
                    return "T24N0D24R51";
                case "A4":
                    return "T24N0D32R43";
                case "A8":
                    return "T12N4D64R43";
                case "M3":
                case "":
                    return "T16N0D24R19";
                default:
                    return this.Plant;
            }
        }
        
        /// <summary>
        /// Display form of an arc-sensor build: the discrete count less 8, tagged "(ОЗ)". Example:
        /// "T8N4D32R35" gives "T8N4D24(ОЗ)R35". Needs both 'D' and 'R' in Plant, with 'D' before
        /// 'R'; otherwise Substring or int.Parse throws.
        /// </summary>
        private string GetArcSensorPsevdoPlant()
        {
            int indexDiskret = this.Plant.IndexOf('D');
            int indexRele = this.Plant.IndexOf('R');
            int kolDiskretOld = int.Parse(this.Plant.Substring(indexDiskret+1, indexRele - indexDiskret - 1));
            kolDiskretOld = kolDiskretOld - 8;
            string numDiscrete = "D" + kolDiskretOld.ToString() + "(ОЗ)";
            return String.Concat(this.Plant.Substring(0, indexDiskret), numDiscrete, this.Plant.Substring(indexRele, this.Plant.Length - indexRele));
        }
        /// <summary>
        /// Inverse of GetArcSensorPsevdoPlant: strips the "(ОЗ)" suffix and adds 8 discrete inputs
        /// back. Example: "T8N4D24(ОЗ)R35" gives "T8N4D32R35".
        /// </summary>
        private string GetArcSensorPlant()
        {
            // This also strips the suffix from Plant itself, so Plant changes before CorrectPlant
            // assigns the result. Without the suffix the count is still raised by 8, so calling
            // this twice on one Plant adds 16 in total.
            if (Plant.Contains("(ОЗ)")) Plant = Plant.Replace("(ОЗ)", "");  
            int discretsCount = int.Parse(this.Plant.Substring(this.Plant.IndexOf('D') + 1, this.Plant.IndexOf('R') - this.Plant.IndexOf('D') - 1));
            string startRow = this.Plant.Substring(0, this.Plant.IndexOf('D'));
            string endRowString = this.Plant.Substring(this.Plant.IndexOf('R'), this.Plant.Length - this.Plant.IndexOf('R'));
            discretsCount = discretsCount + 8;
            return startRow + "D" + discretsCount.ToString() + endRowString;
        }

        /// <summary>
        /// Reads the run of digits that follows the first occurrence of paramName. A missing
        /// letter, a letter with no digits after it, or a null Plant gives 0. Example:
        /// "T12N4D64R43" with "N" reads '4', stops at 'D' and returns 4.
        /// </summary>
        private int GetCountFromString(string paramName)
        {
            if (this.Plant == null)
            {
                return 0;
            }

            string digits = string.Empty;
            int index = this.Plant.IndexOf(paramName, StringComparison.InvariantCulture);
            // The upper bound keeps ++index inside the string, so a letter at the very end yields
            // no digits.
            while (index >= 0 && index < this.Plant.Length-1)
            {
                char ch = this.Plant[++index];
                if (Char.IsDigit(ch))
                {
                    digits = digits + ch;
                }
                else
                {
                    break;
                }
            }
            // A digit run too long for int makes Int32.Parse throw OverflowException.
            return string.IsNullOrEmpty(digits) ? 0 : Int32.Parse(digits);
        }

        /// <summary>
        /// Turns a displayed plant back into the full string. MR902 from version 2.1 uses the
        /// table; otherwise an arc-sensor device gets the inverse that adds 8 discrete inputs, and
        /// any other device keeps Plant as it is.
        /// </summary>
        public void CorrectPlant()
        {
            switch (Name)
            {
                case "MR902" when VersionDouble >= 2.1:
                    this.Plant = this.GetMr902Plant();
                    break;
                default:
                    if(this.ArcSensor)
                    {
                        this.Plant = this.GetArcSensorPlant();
                        return;
                    }

                    break;
            }
        }

        /// <summary>
        /// The word buffer goes through Common.TOBYTES, and the result feeds the byte overload.
        /// </summary>
        public void InitVersion(ushort[] buffer)
        {
            this.InitVersion(Common.TOBYTES(buffer, true));
        }

        /// <summary>
        /// Fills Name, Version and Plant from an ASCII identification reply whose fields are split
        /// on spaces and NUL characters. A "K-RZA" reply of exactly six fields sets Name to
        /// "Контроль РЗА" and Version to its last field. A reply whose first two fields join into a
        /// name starting "MR7" sets Name to that join and takes Version and Plant by field count.
        /// Other replies leave these properties unchanged, and arc-sensor detection then runs on
        /// whatever Plant holds.
        /// </summary>
        public void InitVersion(byte[] byteBuf)
        {
            Decoder dec = Encoding.ASCII.GetDecoder();
            char[] cBuf = new char[byteBuf.Length];
            try
            {
                dec.Convert(byteBuf, 0, byteBuf.Length, cBuf, 0, byteBuf.Length, true, out int bytesUsed,
                    out int charsUsed, out bool sCompleted);
            }
            catch (ArgumentNullException n)
            {
                throw new ApplicationException("Передан нулевой буфер");
            }

            string[] val;
            try
            {
                // At most the first 64 characters are parsed. A buffer shorter than 64 reads 30,
                // and one shorter than 30 falls into the catch and reads 16; fewer than 16 bytes
                // lets the exception escape.
                switch (cBuf.Length)
                {
                    case var length when length >= 64:
                        val = new string(cBuf, 0, 64).Split(new[] {' ', '\0'}, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    default:
                        val = new string(cBuf, 0, 30).Split(new[] {' ', '\0'}, StringSplitOptions.RemoveEmptyEntries);
                        break;
                }
            }
            catch (ArgumentOutOfRangeException ae)
            {
                val = new string(cBuf, 0, 16).Split(new[] {' ', '\0'}, StringSplitOptions.RemoveEmptyEntries);
            }

            // Reading val[0] needs at least one field, so an all-blank buffer throws
            // IndexOutOfRangeException here.
            if (val[0] == "K-RZA" && val.Length == 6)
            {
                this.Name = "Контроль РЗА";
                this.Version = val[5];
            }

            // Reading val[1] also needs a second field. Joining the two fields lets a reply like
            // "MR 761 ..." give Name "MR761".
            if ((val[0] + val[1]).StartsWith("MR7"))
            {
                // The regex picks just the letter-count run out of a field that may carry other
                // characters around it. No match gives an empty Plant.
                Regex reg = new Regex(@"T\d+N\d+D\d+R\d+");

                this.Name = val[0] + val[1];
                switch (val.Length)
                {
                    // With eight fields, the version is the fifth and the plant the last. With
                    // nine or ten, the version is the sixth and the plant the ninth. Other counts
                    // keep the earlier Version and Plant.
                    case var fieldCount when fieldCount == 8:
                        this.NameEltechnicaFromDevice = new string((from item in val[6] select item).Skip(2).ToArray());
                        this.Version = val[4];
                        this.Plant = reg.Match(val.Last()).Value;
                        break;
                    case var fieldCount when fieldCount == 9 || fieldCount == 10:
                        this.NameEltechnicaFromDevice = new string((from item in val[7] select item).Skip(2).ToArray());
                        this.Version = val[5];
                        this.Plant = reg.Match(val[8]).Value;
                        break;
                }
            }

            // For MR761 or MR762 plants with 18, 34 or 66 discrete inputs, the 'D' count is raised
            // by 8. Example: "T8N4D34R35" becomes "T8N4D42R35", and PsevdoPlant later shows
            // "T8N4D34(ОЗ)R35".
            if (this.GetArcSensor())
            {
                this.ArcSensor = true;
                this.Plant = this.Plant.Replace($"D{DiskretsCount}", $"D{DiskretsCount + 8}");
            }
        }

        /// <summary>
        /// The same word-to-byte step as the ushort overload of InitVersion.
        /// </summary>
        public void InitConnectionPort(ushort[] buffer)
        {
            this.InitConnectionPort(Common.TOBYTES(buffer, true));
        }

        /// <summary>
        /// Reads the port from the second field of the reply: its digits, taken together, pick 0
        /// for TCPIP, 1 for USB and 2 for RS485. Example: a field "P2" yields 2 and RS485. A
        /// missing field, a field without digits, or any other value ends as USB.
        /// </summary>
        public void InitConnectionPort(byte[] byteBuf)
        {
            Decoder dec = Encoding.ASCII.GetDecoder();
            var cBuf = new char[byteBuf.Length];
            try
            {
                dec.Convert(byteBuf, 0, byteBuf.Length, cBuf, 0, byteBuf.Length, true, out int bytesUsed,
                    out int charsUsed, out bool sCompleted);
            }
            catch (ArgumentNullException n)
            {
                throw new ApplicationException("Передан нулевой буфер");
            }

            try
            {
                string[] val = new string(cBuf).Split(new[] { ' ', '\0' }, StringSplitOptions.RemoveEmptyEntries);

                // Digits are collected from anywhere in the field, so "1a0" reads as 10 and falls
                // to the default.
                switch (Convert.ToInt32(new string((from c in val[1] where char.IsDigit(c) select c).ToArray())))
                {
                    case 0:
                        this.ConnectionPort = ConnectionPortEnum.TCPIP;
                        break;
                    case 1:
                        this.ConnectionPort = ConnectionPortEnum.USB;
                        break;
                    case 2:
                        this.ConnectionPort = ConnectionPortEnum.RS485;
                        break;
                    default:
                        this.ConnectionPort = ConnectionPortEnum.USB;
                        break;
                }
            }
            catch (Exception ae)
            {
                this.ConnectionPort = ConnectionPortEnum.USB;
            }
        }

        /// <summary>
        /// Picks the device class by the upper-cased name and, for several models, a version
        /// threshold, then searches DllLoader.DeviceTypes for a type whose name contains the given
        /// substring. Example: MR761 at 3.08 looks for "MR761", and at 3.09 for "K_RZA_Universal".
        /// Unknown names, and K_RZA761 below 3.09, give null.
        /// </summary>
        public Type GetDeviceType()
        {
            string nameForFind = Name.ToUpper();
            double version = this.VersionDouble;
            switch (nameForFind)
            {
                case "MR741":
                    if (version >= 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                    }
                    else if(version < 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("TZL"));
                    }
                    break;
                case "K_RZA761":
                    if (version >= 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                    }
                    break;
                case "MR761":
                    if (version >= 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                    }
                    else if(version <3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR761"));
                    }
                    break;
                case "MR761OBR":
                    // MR761OBR uses 3.10 rather than 3.09, so versions from 3.09 up to just below
                    // 3.10 go to "Mr761ObrDevice".
                    if (version >= 3.10)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                    }
                    else if(version < 3.1)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr761ObrDevice"));
                    }
                    break;
                case "MR762":
                    if (version >= 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                    }
                    else if(version < 3.09)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr762Device"));
                    }
                    break;
                case "MR801":
                    if (version >= 3)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr7"));
                    }
                    else if (version < 3)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("UDZT"));
                    }
                    break;
                case "MR901":
                    if (version >= 3)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR901New"));
                    }
                    if (version < 3)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr901Device"));
                    }
                    break;

                case "MR902":
                    if (version >= 3)
                    {
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr902New"));
                    }
                    if (version < 3)
                    {
                        // "Mr902" is also a substring of "Mr902New", so this search can match
                        // either type.
                        return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr902"));
                    }
                    break;

                case "MR100":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr100Device"));

                case "MR300":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR300"));

                case "MR301":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MPZ02"));

                case "МПЗ-02PRO":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MPZ02"));

                case "MPZ-02PRO":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MPZ02"));

                case "MR5":
                    // The test is a substring match, so "K_RZA" here can also match a type whose
                    // name contains "K_RZA_Universal".
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA"));

                case "КОНТРОЛЬ РЗА":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA"));
                
                case "K_RZA":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA"));

                case "MR500":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR500"));
                
                case "MTZ610.5":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR500"));

                case "MR550":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr550Device"));

                case "MR600":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR600"));

                case "MR700":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR700"));
         
                case "MR730":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR730"));   

                case "MR731":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr731Device"));

                case "MR750":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr750Device"));

                case "MR763":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr763Device"));

                case "K_RZA771":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));

                case "MR771":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("K_RZA_Universal"));
                
                case "MR801LDP":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr7LDP"));
                case "MR801DVG":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("MR801dvg"));

                case "MR851":
                    return DllLoader.DeviceTypes.Find(x => x.Name.Contains("Mr851Device")); 
            }
            
            return null;
        }

        
        /// <summary>
        /// Arc-sensor builds are recognized only for MR761 and MR762, with case compared exactly,
        /// and 18, 34 or 66 discrete inputs. Every other name or count gives false.
        /// </summary>
        public bool GetArcSensor()
        {
            switch (this.Name)
            {
                case "MR761":
                    switch (this.DiskretsCount)
                    {
                        case 18:
                        case 34:
                        case 66:
                            return true;
                        default:
                            return false;
                    }
                case "MR762":
                    switch (this.DiskretsCount)
                    {
                        case 18:
                        case 34:
                        case 66:
                            return true;
                        default:
                            return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// A null PsevdoPlant prints as nothing, leaving two adjacent spaces.
        /// </summary>
        public override string ToString() => $"{Name} {Version} {Plant} {PsevdoPlant} {(ArcSensor ? "с датчиком дуги" : "без датчика дуги")} {(HaveGraphicEditor ? "с граф.редактором" : "без граф.редактора")}";
    }
}

using System;
using System.Globalization;
using System.Linq;

namespace Unicon.Common.Connection
{
    /// <summary>
    /// Преобразования слов и байт обмена и разбор версии.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Версия из строки вида "3.16" или "50,06"; все после числа отбрасывается. Не число - 0.
        /// </summary>
        public static double VersionConverter(string version)
        {
            if (string.IsNullOrEmpty(version)) return 0;
            string number = new string(version.Replace(',', '.').TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            return double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : 0;
        }

        /// <summary>
        /// Слова в байты; hiFirst - старший байт слова идет первым.
        /// </summary>
        public static byte[] TOBYTES(ushort[] words, bool hiFirst)
        {
            var result = new byte[words.Length * 2];
            for (int i = 0; i < words.Length; i++)
            {
                result[i * 2] = hiFirst ? HIBYTE(words[i]) : LOBYTE(words[i]);
                result[i * 2 + 1] = hiFirst ? LOBYTE(words[i]) : HIBYTE(words[i]);
            }
            return result;
        }

        /// <summary>
        /// Байты в слова; hiFirst - первым в паре идет старший байт. Нечетный последний байт
        /// дополняется нулем.
        /// </summary>
        public static ushort[] TOWORDS(byte[] bytes, bool hiFirst)
        {
            var result = new ushort[(bytes.Length + 1) / 2];
            for (int i = 0; i < result.Length; i++)
            {
                byte first = bytes[i * 2];
                byte second = i * 2 + 1 < bytes.Length ? bytes[i * 2 + 1] : (byte)0;
                result[i] = hiFirst ? (ushort)((first << 8) | second) : (ushort)((second << 8) | first);
            }
            return result;
        }

        public static byte HIBYTE(ushort value) => (byte)(value >> 8);

        public static byte LOBYTE(ushort value) => (byte)(value & 0xFF);

        public static bool GetBit(ushort value, int bit) => (value & (1 << bit)) != 0;

        /// <summary>
        /// Значение с оставленными битами bits на своих местах (без сдвига)
        /// </summary>
        public static ushort GetBits(ushort value, params int[] bits)
        {
            int mask = bits.Aggregate(0, (m, bit) => m | (1 << bit));
            return (ushort)(value & mask);
        }

        /// <summary>
        /// Биты с from по to включительно; номер бита сквозной по всему массиву слов
        /// </summary>
        public static bool[] GetBitsArray(ushort[] words, int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Select(bit => GetBit(words[bit / 16], bit % 16)).ToArray();
        }
    }
}

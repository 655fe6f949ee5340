using System;
using System.Collections.Generic;
using SYREDOR.Forms.ValidatingClasses;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Общие преобразования слов структур конфигурации: сотые доли и сигналы по два бита.
    /// </summary>
    internal static class StructConvert
    {
        /// <summary>
        /// Число битов одного сигнала в полях "Нет / Да / Инверс"
        /// </summary>
        private const int BITS_PER_SIGNAL = 2;

        /// <summary>
        /// Число сигналов по два бита в одном слове
        /// </summary>
        private const int SIGNALS_PER_WORD = 16 / BITS_PER_SIGNAL;

        #region [Сотые доли]

        /// <summary>
        /// Значение слова, хранящего число в сотых долях (1234 - 12.34)
        /// </summary>
        public static double FromHundredths(ushort word)
        {
            return word / 100.0;
        }

        /// <summary>
        /// Слово для числа в сотых долях: округление до сотых, ограничение диапазоном слова
        /// </summary>
        public static ushort ToHundredths(double value)
        {
            double word = Math.Round(value * 100, MidpointRounding.AwayFromZero);
            return (ushort)Math.Max(ushort.MinValue, Math.Min(ushort.MaxValue, word));
        }

        #endregion [Сотые доли]

        #region [Сигналы по два бита]

        /// <summary>
        /// Строки сигналов из слов: сигнал i - биты (2i mod 16, 2i+1 mod 16) слова i/8,
        /// значение - строка списка list
        /// </summary>
        public static string[] GetSignals(ushort[] words, List<string> list)
        {
            string[] result = new string[words.Length * SIGNALS_PER_WORD];
            for (int i = 0; i < result.Length; i++)
            {
                int bit = (i * BITS_PER_SIGNAL) % 16;
                result[i] = Validator.Get(words[i / SIGNALS_PER_WORD], list, bit, bit + 1);
            }
            return result;
        }

        /// <summary>
        /// Записывает строки сигналов в слова (раскладка как в GetSignals). Строка не из списка
        /// (и отсутствующая строка) оставляет биты сигнала прежними.
        /// </summary>
        public static void SetSignals(ushort[] words, string[] values, List<string> list)
        {
            if (values == null) return;
            int count = Math.Min(values.Length, words.Length * SIGNALS_PER_WORD);
            for (int i = 0; i < count; i++)
            {
                int bit = (i * BITS_PER_SIGNAL) % 16;
                int word = i / SIGNALS_PER_WORD;
                words[word] = Validator.Set(values[i], list, words[word], bit, bit + 1);
            }
        }

        #endregion [Сигналы по два бита]
    }
}

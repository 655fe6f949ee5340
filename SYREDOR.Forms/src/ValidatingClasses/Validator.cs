using System.Collections.Generic;
using System.Linq;

namespace SYREDOR.Forms.ValidatingClasses
{
    /// <summary>
    /// Значения битовых полей слова как строки списка: номер строки - число, составленное из
    /// битов bits (первый бит - младший разряд). Без битов номер - все слово.
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Строка для номера вне списка
        /// </summary>
        public const string ERROR_VALUE = "XXXXX";

        public static string Get(ushort value, List<string> list, params int[] bits)
        {
            int index = GetIndex(value, bits);
            return index < list.Count ? list[index] : ERROR_VALUE;
        }

        /// <summary>
        /// Для журналов: номер вне списка показывается числом
        /// </summary>
        public static string GetJornal(ushort value, List<string> list, params int[] bits)
        {
            int index = GetIndex(value, bits);
            return index < list.Count ? list[index] : index.ToString();
        }

        /// <summary>
        /// Слово oldValue с битами bits, равными номеру строки value (остальные биты не меняются)
        /// </summary>
        public static ushort Set(string value, List<string> list, ushort oldValue, params int[] bits)
        {
            int index = list.IndexOf(value);
            if (index < 0) return oldValue;
            int result = oldValue;
            for (int i = 0; i < bits.Length; i++)
            {
                int mask = 1 << bits[i];
                result = (index & (1 << i)) != 0 ? result | mask : result & ~mask;
            }
            return (ushort)result;
        }

        /// <summary>
        /// Номер строки value в списке (0, если строки нет)
        /// </summary>
        public static ushort Set(string value, List<string> list)
        {
            return (ushort)System.Math.Max(0, list.IndexOf(value));
        }

        private static int GetIndex(ushort value, int[] bits)
        {
            if (bits.Length == 0) return value;
            return bits.Select((bit, i) => ((value >> bit) & 1) << i).Sum();
        }
    }
}

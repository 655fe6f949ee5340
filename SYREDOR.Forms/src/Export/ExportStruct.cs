using System;
using System.Collections.Generic;

namespace SYREDOR.Forms.Export
{
    /// <summary>
    /// Выбор групп уставок для экспорта в HTML: шесть флагов "группа экспортируется".
    /// Форматируется ("D") номером выбранной группы: 1..6.
    /// </summary>
    public struct ExportStruct : IFormattable
    {
        #region [Константы]
        /// <summary>
        /// Количество групп уставок
        /// </summary>
        public const int GROUPS_COUNT = 6;
        #endregion [Константы]

        #region [Поля]
        /// <summary>
        /// Все шесть групп
        /// </summary>
        public static readonly ExportStruct All = new ExportStruct(true, true, true, true, true, true);

        /// <summary>
        /// Бит i - группа i + 1 экспортируется
        /// </summary>
        private readonly int _mask;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Выбор по флагам групп 1..6
        /// </summary>
        public ExportStruct(bool group1, bool group2, bool group3, bool group4, bool group5, bool group6)
        {
            bool[] flags = { group1, group2, group3, group4, group5, group6 };
            this._mask = 0;
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i])
                {
                    this._mask |= 1 << i;
                }
            }
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Экспортируется ли группа с номером index + 1 (index от 0 до 5)
        /// </summary>
        public bool this[int index] => (this._mask & (1 << index)) != 0;
        #endregion [Свойства]

        #region [Сравнение]
        public static bool operator ==(ExportStruct left, ExportStruct right)
        {
            return left._mask == right._mask;
        }

        public static bool operator !=(ExportStruct left, ExportStruct right)
        {
            return left._mask != right._mask;
        }
        #endregion [Сравнение]

        #region [Форматирование]
        /// <summary>
        /// Номер выбранной группы (1..6); если выбрано несколько - номера через запятую, ни одной -
        /// пустая строка
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            List<string> numbers = new List<string>();
            for (int i = 0; i < GROUPS_COUNT; i++)
            {
                if (this[i])
                {
                    numbers.Add((i + 1).ToString());
                }
            }
            return string.Join(",", numbers);
        }
        #endregion [Форматирование]
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Подписи дискретов и каналов осциллографа: сигнал ("Д1".., затем "К1"..), подпись по
    /// умолчанию, подпись в устройстве и подпись пользователя. Редактируется только подпись
    /// пользователя.
    /// </summary>
    public partial class SignaturesOscControl : UserControl
    {
        #region [Константы]
        /// <summary>
        /// Столбец подписи по умолчанию в таблице; SaveToFile считает столбцы от него
        /// </summary>
        private const int FIRST_SIGNATURE_COLUMN = 1;
        private const int SIGNATURE_COLUMNS_COUNT = 3;
        private const int USER_COLUMN = 2;
        #endregion [Константы]

        #region [Конструктор]
        public SignaturesOscControl()
        {
            this.InitializeComponent();
            this.Messages = new List<string>();
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Подписи дискретов и затем каналов, по которым строится таблица
        /// </summary>
        public List<string> Messages { get; set; }
        #endregion [Свойства]

        #region [Публичные методы]
        /// <summary>
        /// Строка на каждую подпись messages (пустой или null - на каждую из Messages): первые
        /// discretsCount строк - дискреты "Д1".."Дn", дальше каналы "К1"... Подпись по умолчанию
        /// - из messages, в устройстве - из device, без него из list, без обоих - подпись по
        /// умолчанию; пользователя - из user. Без user и clear, если число строк не меняется,
        /// введенные подписи пользователя остаются.
        /// </summary>
        /// <param name="messages">Подписи по умолчанию</param>
        /// <param name="discretsCount">Число дискретов (без каналов)</param>
        /// <param name="list">Подписи в устройстве, если нет device</param>
        /// <param name="clear">true - подписи пользователя стираются</param>
        /// <param name="device">Подписи в устройстве</param>
        /// <param name="user">Подписи пользователя</param>
        public void FillSignaturesSignalsDgv(List<string> messages, int discretsCount, List<string> list,
            bool clear = false, List<string> device = null, List<string> user = null)
        {
            if (messages == null || messages.Count == 0)
            {
                messages = this.Messages ?? new List<string>();
            }
            // Копии: messages и device могут быть одним и тем же списком, который меняет форма
            messages = new List<string>(messages);
            List<string> deviceNames = new List<string>(device ?? list ?? messages);
            if (user == null && !clear && this._oscDgv.Rows.Count == messages.Count)
            {
                this.SaveToFile(out user, USER_COLUMN);
            }

            this._oscDgv.Rows.Clear();
            for (int i = 0; i < messages.Count; i++)
            {
                string signal = i < discretsCount ? "Д" + (i + 1) : "К" + (i - Math.Max(discretsCount, 0) + 1);
                this._oscDgv.Rows.Add(signal, messages[i] ?? string.Empty, GetAt(deviceNames, i), GetAt(user, i));
            }
        }

        /// <summary>
        /// Подписи одного столбца: 0 - по умолчанию, 1 - в устройстве, 2 - пользователя
        /// </summary>
        /// <param name="list">Тот же список, что возвращается</param>
        /// <param name="column">Номер столбца</param>
        public List<string> SaveToFile(out List<string> list, int column)
        {
            if (column < 0 || column >= SIGNATURE_COLUMNS_COUNT)
            {
                throw new ArgumentOutOfRangeException(nameof(column), column, "Столбец от 0 до 2");
            }
            list = new List<string>();
            foreach (DataGridViewRow row in this._oscDgv.Rows)
            {
                list.Add(Convert.ToString(row.Cells[FIRST_SIGNATURE_COLUMN + column].Value) ?? string.Empty);
            }
            return list;
        }

        /// <summary>
        /// Удаляет все строки таблицы
        /// </summary>
        public void ClearDgv()
        {
            this._oscDgv.Rows.Clear();
        }
        #endregion [Публичные методы]

        #region [Закрытые методы]
        private static string GetAt(List<string> list, int index)
        {
            return list != null && index < list.Count ? list[index] ?? string.Empty : string.Empty;
        }
        #endregion [Закрытые методы]
    }
}

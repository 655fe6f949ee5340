using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Подписи сигналов устройства: имя по умолчанию, имя в устройстве и имя пользователя.
    /// Редактируется только имя пользователя.
    /// </summary>
    public partial class SignaturesSignalsConfigControl : UserControl
    {
        #region [Константы]
        private const int DEFAULT_COLUMN = 0;
        private const int DEVICE_COLUMN = 1;
        private const int USER_COLUMN = 2;
        private const string DUPLICATE_TEXT = "Подпись повторяется";
        #endregion [Константы]

        #region [Конструктор]
        public SignaturesSignalsConfigControl()
        {
            this.InitializeComponent();
            this.SignalsList = new List<string>();
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Имена сигналов в устройстве; первые строки таблицы идут в нем по тем же номерам
        /// </summary>
        public List<string> SignalsList { get; set; }
        #endregion [Свойства]

        #region [Публичные методы]
        /// <summary>
        /// Дописывает имена в конец SignalsList
        /// </summary>
        public void AddedItemInList(List<string> items)
        {
            if (this.SignalsList == null)
            {
                this.SignalsList = new List<string>();
            }
            if (items != null)
            {
                this.SignalsList.AddRange(items);
            }
        }

        /// <summary>
        /// Строка на каждое имя по умолчанию: имя по умолчанию, имя в устройстве из signals с
        /// тем же номером, пустое имя пользователя. Без clear, если число строк не меняется,
        /// введенные имена пользователя остаются.
        /// </summary>
        /// <param name="signals">Имена в устройстве</param>
        /// <param name="defaults">Имена по умолчанию</param>
        /// <param name="clear">true - имена пользователя стираются</param>
        public void FillSignaturesSignalsDgv(List<string> signals, List<string> defaults, bool clear = false)
        {
            defaults = defaults ?? new List<string>();
            List<string> users = null;
            if (!clear && this._signalsDgv.Rows.Count == defaults.Count)
            {
                this.SaveToFile(out users, USER_COLUMN);
            }
            this.FillRows(defaults, signals, users);
        }

        /// <summary>
        /// Заполняет таблицу из файла конфигурации: строка на каждое имя по умолчанию, имена в
        /// устройстве и пользователя - с тем же номером
        /// </summary>
        public void FillSignaturesSignalsDgvOnLoad(List<string> defaults, List<string> device, List<string> user)
        {
            this.FillRows(defaults ?? new List<string>(), device, user);
        }

        /// <summary>
        /// Имена одного столбца таблицы: 0 - по умолчанию, 1 - в устройстве, 2 - пользователя
        /// </summary>
        /// <param name="list">Тот же список, что возвращается</param>
        /// <param name="column">Номер столбца</param>
        public List<string> SaveToFile(out List<string> list, int column)
        {
            if (column < DEFAULT_COLUMN || column > USER_COLUMN)
            {
                throw new ArgumentOutOfRangeException(nameof(column), column, "Столбец от 0 до 2");
            }
            list = new List<string>();
            foreach (DataGridViewRow row in this._signalsDgv.Rows)
            {
                list.Add(Convert.ToString(row.Cells[column].Value) ?? string.Empty);
            }
            return list;
        }

        /// <summary>
        /// Завершает редактирование таблицы и переписывает имена в устройстве в SignalsList (по
        /// номерам строк; остальная часть списка не меняется)
        /// </summary>
        /// <param name="showMessage">true - сообщить, что подписи приняты</param>
        public void AcceptSignals(bool showMessage)
        {
            this._signalsDgv.EndEdit();
            if (this.SignalsList == null)
            {
                this.SignalsList = new List<string>();
            }
            List<string> device;
            this.SaveToFile(out device, DEVICE_COLUMN);
            for (int i = 0; i < device.Count; i++)
            {
                if (i < this.SignalsList.Count)
                {
                    this.SignalsList[i] = device[i];
                }
                else
                {
                    this.SignalsList.Add(device[i]);
                }
            }
            if (showMessage)
            {
                MessageBox.Show("Подписи сигналов приняты", "Подписи сигналов", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Проверяет, что непустые имена пользователя не повторяются (без учета регистра и
        /// пробелов по краям). Повторы выделяются цветом.
        /// </summary>
        /// <param name="sender">Источник проверки (таблица или форма); на проверку не влияет</param>
        /// <param name="showMessage">true - у повторов также выводится текст ошибки и таблица
        /// переходит к первому из них</param>
        /// <returns>false - есть повторы</returns>
        public bool CheckDublicatValue(object sender, bool showMessage)
        {
            Dictionary<string, List<DataGridViewCell>> cellsByName =
                new Dictionary<string, List<DataGridViewCell>>(StringComparer.OrdinalIgnoreCase);
            foreach (DataGridViewRow row in this._signalsDgv.Rows)
            {
                DataGridViewCell cell = row.Cells[USER_COLUMN];
                cell.Style.BackColor = Color.Empty;
                cell.ErrorText = string.Empty;
                string name = Convert.ToString(cell.Value)?.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }
                if (!cellsByName.TryGetValue(name, out List<DataGridViewCell> cells))
                {
                    cells = new List<DataGridViewCell>();
                    cellsByName.Add(name, cells);
                }
                cells.Add(cell);
            }

            DataGridViewCell first = null;
            foreach (List<DataGridViewCell> cells in cellsByName.Values)
            {
                if (cells.Count < 2)
                {
                    continue;
                }
                foreach (DataGridViewCell cell in cells)
                {
                    cell.Style.BackColor = Color.LightCoral;
                    if (showMessage)
                    {
                        cell.ErrorText = DUPLICATE_TEXT;
                    }
                    if (first == null || cell.RowIndex < first.RowIndex)
                    {
                        first = cell;
                    }
                }
            }
            if (first != null && showMessage && this._signalsDgv.Visible)
            {
                this._signalsDgv.CurrentCell = first;
            }
            return first == null;
        }

        /// <summary>
        /// Удаляет все строки таблицы
        /// </summary>
        public void ClearDgv()
        {
            this._signalsDgv.Rows.Clear();
        }
        #endregion [Публичные методы]

        #region [Закрытые методы]
        /// <summary>
        /// Строка на каждое имя по умолчанию; недостающие имена - пустые
        /// </summary>
        private void FillRows(List<string> defaults, List<string> device, List<string> user)
        {
            this._signalsDgv.Rows.Clear();
            for (int i = 0; i < defaults.Count; i++)
            {
                this._signalsDgv.Rows.Add(defaults[i], GetAt(device, i), GetAt(user, i));
            }
        }

        private static string GetAt(List<string> list, int index)
        {
            return list != null && index < list.Count ? list[index] ?? string.Empty : string.Empty;
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.CheckDublicatValue(sender, false);
        }
        #endregion [Закрытые методы]
    }
}

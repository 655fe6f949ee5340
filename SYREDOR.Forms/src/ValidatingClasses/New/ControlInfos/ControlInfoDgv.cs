/*
 * Shows a string-array property as a table with a read-only label column and a combo column
 * offering the list's choices. Row i maps to element i in GetValue and SetValue, and Check
 * requires a string in every value cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Таблица для свойства - массива строк: строка i таблицы (подпись rowNames[i]) показывает
    /// элемент i выбором из списка (например, входы логического сигнала).
    /// </summary>
    public class ControlInfoDgv : IControlInfo
    {
        private readonly DataGridView _grid;

        public ControlInfoDgv(DataGridView grid, List<string> rowNames, List<string> list)
        {
            this._grid = grid;
            this._grid.Columns.Clear();
            this._grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Вход", ReadOnly = true });
            var valueColumn = new DataGridViewComboBoxColumn { HeaderText = "Значение" };
            valueColumn.Items.AddRange(list.ToArray());
            this._grid.Columns.Add(valueColumn);
            foreach (string name in rowNames)
            {
                // Each row starts at the first choice, so list must hold at least one string,
                // otherwise list[0] throws.
                this._grid.Rows.Add(name, list[0]);
            }
        }

        public Control[] Controls => new Control[] { this._grid };

        public object GetValue(Type propertyType)
        {
            // A value cell holding no string gives null at that row's position.
            return this._grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value as string).ToArray();
        }

        public void SetValue(object value)
        {
            string[] values = value as string[] ?? new string[0];
            // Stops at the shorter of rows and values; with 4 rows and 2 values, rows 2 and 3 keep
            // their cells.
            for (int i = 0; i < this._grid.Rows.Count && i < values.Length; i++)
            {
                this._grid.Rows[i].Cells[1].Value = values[i];
            }
        }

        public bool Check(out string error)
        {
            // All over zero rows is true, so a table without rows passes.
            bool ok = this._grid.Rows.Cast<DataGridViewRow>().All(r => r.Cells[1].Value is string);
            error = ok ? string.Empty : "Значение не выбрано";
            return ok;
        }
    }
}

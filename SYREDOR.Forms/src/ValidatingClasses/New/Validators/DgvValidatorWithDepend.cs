using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYREDOR.Devices.Structures;

namespace SYREDOR.Forms.ValidatingClasses.New.Validators
{
    /// <summary>
    /// Таблица для структуры TAll, первое поле [Layout] которой - массив структур T. Таблица
    /// показывает первые rowsCount элементов (число строк зависит от устройства, например строка
    /// на каждый дискретный вход); столбец на каждое свойство [BindingProperty] T по порядку
    /// номеров. Остальные элементы и слова сохраняют значения из Set.
    /// </summary>
    public class DgvValidatorWithDepend<TAll, T> : IValidator<TAll> where TAll : StructBase, new() where T : StructBase, new()
    {
        private const double MIN_VALUE = 0;
        private const double MAX_VALUE = 65535;

        private readonly DataGridView _grid;
        private readonly ToolTip _toolTip;
        private readonly FieldInfo _arrayField;
        private readonly PropertyInfo[] _properties;
        private readonly List<string>[] _columnLists;
        private TAll _value = new TAll();

        /// <summary>
        /// Создает столбцы и строки таблицы grid: первый столбец - номер строки "1".."N", далее
        /// выпадающий список columnLists[i] (если список не null) или число 0..65535 для i-го
        /// свойства T. toolTip - подсказка с ошибками у таблицы.
        /// </summary>
        public DgvValidatorWithDepend(DataGridView grid, int rowsCount, ToolTip toolTip, params List<string>[] columnLists)
        {
            this._grid = grid;
            this._toolTip = toolTip;
            this._arrayField = StructReflection.GetArrayField(typeof(TAll), typeof(T));
            this._properties = StructReflection.GetBindingProperties(typeof(T)).OrderBy(p => p.Key).Select(p => p.Value).ToArray();
            this._columnLists = this._properties.Select((p, i) => i < columnLists.Length ? columnLists[i] : null).ToArray();
            int rows = Math.Max(0, Math.Min(rowsCount, ((T[])this._arrayField.GetValue(this._value)).Length));

            this._grid.Rows.Clear();
            this._grid.Columns.Clear();
            this._grid.AllowUserToAddRows = false;
            this._grid.AllowUserToDeleteRows = false;
            this._grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "№", ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            for (int i = 0; i < this._properties.Length; i++)
            {
                string caption = StructReflection.GetCaption(this._properties[i]);
                if (this._columnLists[i] != null)
                {
                    var column = new DataGridViewComboBoxColumn { HeaderText = caption, SortMode = DataGridViewColumnSortMode.NotSortable };
                    column.Items.AddRange(this._columnLists[i].ToArray());
                    this._grid.Columns.Add(column);
                }
                else
                {
                    this._grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = caption, SortMode = DataGridViewColumnSortMode.NotSortable });
                }
            }
            for (int row = 0; row < rows; row++)
            {
                this._grid.Rows.Add();
                this._grid[0, row].Value = (row + 1).ToString();
            }
        }

        /// <summary>
        /// Новая структура: слова из Set, строки таблицы - из ячеек. Ячейка с неверным вводом
        /// свойство не меняет.
        /// </summary>
        public TAll Get()
        {
            this._grid.EndEdit();
            TAll result = StructReflection.Copy(this._value);
            T[] items = (T[])this._arrayField.GetValue(result);
            for (int row = 0; row < this._grid.Rows.Count; row++)
            {
                for (int i = 0; i < this._properties.Length; i++)
                {
                    DataGridViewCell cell = this._grid[i + 1, row];
                    if (!this.CheckCell(i, cell, out _)) continue;
                    object value = this._columnLists[i] != null
                        ? cell.Value as string
                        : StructReflection.FromText(Convert.ToString(cell.Value), this._properties[i].PropertyType);
                    this._properties[i].SetValue(items[row], value);
                }
            }
            return result;
        }

        /// <summary>
        /// Запоминает структуру и показывает ее элементы в строках; пометки ошибок снимаются
        /// </summary>
        public void Set(TAll value)
        {
            this._value = value ?? new TAll();
            T[] items = (T[])this._arrayField.GetValue(this._value);
            for (int row = 0; row < this._grid.Rows.Count; row++)
            {
                for (int i = 0; i < this._properties.Length; i++)
                {
                    object property = this._properties[i].GetValue(items[row]);
                    DataGridViewCell cell = this._grid[i + 1, row];
                    // Строки не из списка в ячейку-список не ставятся: таблица сочла бы их ошибкой данных
                    cell.Value = this._columnLists[i] != null
                        ? (this._columnLists[i].Contains(property as string) ? property : null)
                        : StructReflection.ToText(property);
                    cell.ErrorText = string.Empty;
                }
            }
            this._toolTip?.SetToolTip(this._grid, string.Empty);
        }

        /// <summary>
        /// Новая структура (как Get)
        /// </summary>
        public StructBase GetStruct()
        {
            return this.Get();
        }

        /// <summary>
        /// Показывает структуру (как Set)
        /// </summary>
        public void SetStruct(StructBase value)
        {
            this.Set((TAll)value);
        }

        /// <summary>
        /// Проверяет все ячейки: у неверных - текст ошибки (ErrorText), ошибки - в подсказке
        /// таблицы. message (при isWrite) - "Неверные уставки: ..." со списком ошибок.
        /// </summary>
        public bool Check(out string message, bool isWrite)
        {
            this._grid.EndEdit();
            var errors = new List<string>();
            for (int row = 0; row < this._grid.Rows.Count; row++)
            {
                for (int i = 0; i < this._properties.Length; i++)
                {
                    DataGridViewCell cell = this._grid[i + 1, row];
                    this.CheckCell(i, cell, out string error);
                    cell.ErrorText = error;
                    if (error.Length > 0)
                    {
                        errors.Add(string.Format("{0}, строка {1}: {2}", this._grid.Columns[i + 1].HeaderText, row + 1, error));
                    }
                }
            }
            this._toolTip?.SetToolTip(this._grid, string.Join(Environment.NewLine, errors));
            message = isWrite && errors.Count > 0 ? "Неверные уставки: " + string.Join("; ", errors) : string.Empty;
            return errors.Count == 0;
        }

        /// <summary>
        /// Ячейка-список: выбрана строка; ячейка-число: число 0..65535
        /// </summary>
        private bool CheckCell(int index, DataGridViewCell cell, out string error)
        {
            if (this._columnLists[index] != null)
            {
                error = this._columnLists[index].Contains(cell.Value as string) ? string.Empty : "Значение не выбрано";
                return error.Length == 0;
            }
            return StructReflection.CheckRange(Convert.ToString(cell.Value), MIN_VALUE, MAX_VALUE, out error);
        }
    }
}

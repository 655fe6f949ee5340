using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Несколько выпадающих списков для свойства - массива строк: строка с номером i показывается
    /// i-м списком.
    /// </summary>
    public class ControlInfoMultiCombo : IControlInfo
    {
        private readonly ComboBox[] _combos;

        /// <summary>
        /// Заполняет каждый список строками list (выбор только из списка)
        /// </summary>
        public ControlInfoMultiCombo(ComboBox[] combos, List<string> list)
        {
            this._combos = combos;
            foreach (ComboBox combo in this._combos)
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Items.Clear();
                combo.Items.AddRange(list.ToArray());
            }
        }

        /// <summary>
        /// Элементы, помечаемые при неверном вводе (все списки)
        /// </summary>
        public Control[] Controls => this._combos.Cast<Control>().ToArray();

        /// <summary>
        /// Выбранные строки по порядку списков (null там, где ничего не выбрано)
        /// </summary>
        public object GetValue(Type propertyType)
        {
            return this._combos.Select(c => c.SelectedItem as string).ToArray();
        }

        /// <summary>
        /// Выбирает в i-м списке i-ю строку массива value; строки нет - ничего не выбрано
        /// </summary>
        public void SetValue(object value)
        {
            string[] values = value as string[] ?? new string[0];
            for (int i = 0; i < this._combos.Length; i++)
            {
                this._combos[i].SelectedIndex = i < values.Length ? this._combos[i].Items.IndexOf(values[i] ?? string.Empty) : -1;
            }
        }

        /// <summary>
        /// Неверно, если хотя бы в одном списке ничего не выбрано (в тексте - их номера с 1)
        /// </summary>
        public bool Check(out string error)
        {
            int[] empty = Enumerable.Range(0, this._combos.Length).Where(i => this._combos[i].SelectedIndex < 0).ToArray();
            error = empty.Length == 0 ? string.Empty : "Значение не выбрано (№ " + string.Join(", ", empty.Select(i => i + 1)) + ")";
            return empty.Length == 0;
        }
    }
}

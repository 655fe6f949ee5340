using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Выпадающий список для строкового свойства: значение - строка списка.
    /// </summary>
    public class ControlInfoCombo : IControlInfo
    {
        private readonly ComboBox _combo;

        /// <summary>
        /// Заполняет combo строками list (выбор только из списка)
        /// </summary>
        public ControlInfoCombo(ComboBox combo, List<string> list)
        {
            this._combo = combo;
            this._combo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._combo.Items.Clear();
            this._combo.Items.AddRange(list.ToArray());
        }

        /// <summary>
        /// Элементы, помечаемые при неверном вводе
        /// </summary>
        public Control[] Controls => new Control[] { this._combo };

        /// <summary>
        /// Выбранная строка (null, если ничего не выбрано)
        /// </summary>
        public object GetValue(Type propertyType)
        {
            return this._combo.SelectedItem as string;
        }

        /// <summary>
        /// Выбирает строку value; строки нет в списке - ничего не выбрано
        /// </summary>
        public void SetValue(object value)
        {
            this._combo.SelectedIndex = this._combo.Items.IndexOf(value as string ?? string.Empty);
        }

        /// <summary>
        /// Неверно, если ничего не выбрано
        /// </summary>
        public bool Check(out string error)
        {
            error = this._combo.SelectedIndex < 0 ? "Значение не выбрано" : string.Empty;
            return error.Length == 0;
        }
    }
}

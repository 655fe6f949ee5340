using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Список с флажками для свойства - массива флагов: флаг i - отмеченная строка i списка
    /// (например, сигналы, входящие в ВЛС).
    /// </summary>
    public class ControlInfoCheckedList : IControlInfo
    {
        private readonly CheckedListBox _list;

        public ControlInfoCheckedList(CheckedListBox list, List<string> items)
        {
            this._list = list;
            this._list.Items.Clear();
            this._list.Items.AddRange(items.ToArray());
        }

        public Control[] Controls => new Control[] { this._list };

        /// <summary>
        /// Флаги по строкам списка, дополненные до длины свойства при его чтении структурой
        /// </summary>
        public object GetValue(Type propertyType)
        {
            return Enumerable.Range(0, this._list.Items.Count).Select(i => this._list.GetItemChecked(i)).ToArray();
        }

        public void SetValue(object value)
        {
            bool[] flags = value as bool[] ?? new bool[0];
            for (int i = 0; i < this._list.Items.Count; i++)
            {
                this._list.SetItemChecked(i, i < flags.Length && flags[i]);
            }
        }

        public bool Check(out string error)
        {
            error = string.Empty;
            return true;
        }
    }
}

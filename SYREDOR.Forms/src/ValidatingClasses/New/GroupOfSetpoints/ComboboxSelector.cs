using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.GroupOfSetpoints
{
    /// <summary>
    /// Выбор показываемой группы (группы уставок, блока GOOSE) выпадающим списком.
    /// </summary>
    public class ComboboxSelector
    {
        private readonly ComboBox _combo;
        private int _selectedIndex;

        /// <summary>
        /// Заполняет combo именами групп names и выбирает первую
        /// </summary>
        public ComboboxSelector(ComboBox combo, List<string> names)
        {
            this._combo = combo;
            this._combo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._combo.Items.Clear();
            this._combo.Items.AddRange(names.ToArray());
            this._selectedIndex = names.Count > 0 ? 0 : -1;
            this._combo.SelectedIndex = this._selectedIndex;
            this._combo.SelectedIndexChanged += this.OnComboSelectedIndexChanged;
        }

        /// <summary>
        /// Выбрана другая группа: прежний номер, новый номер
        /// </summary>
        public event Action<int, int> SelectedChanged;

        /// <summary>
        /// После обработчиков SelectedChanged: форма обновляет то, что зависит от показанной группы
        /// </summary>
        public event Action OnRefreshInfoTable;

        /// <summary>
        /// Номер показанной группы
        /// </summary>
        public int SelectedIndex => this._selectedIndex;

        private void OnComboSelectedIndexChanged(object sender, EventArgs e)
        {
            int newIndex = this._combo.SelectedIndex;
            if (newIndex < 0 || newIndex == this._selectedIndex) return;
            int oldIndex = this._selectedIndex;
            this._selectedIndex = newIndex;
            this.SelectedChanged?.Invoke(oldIndex, newIndex);
            this.OnRefreshInfoTable?.Invoke();
        }
    }
}

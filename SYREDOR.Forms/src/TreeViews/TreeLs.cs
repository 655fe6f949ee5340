using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms.TreeViews
{
    /// <summary>
    /// Дерево ЛС (логических сигналов И/ИЛИ): узел на каждую таблицу, в нем - входы таблицы со
    /// значением, отличным от "Нет". Изменение ячейки сразу меняет дерево.
    /// </summary>
    public class TreeLs
    {
        #region [Константы]
        /// <summary>
        /// Значение последнего столбца, при котором вход в сигнал не входит
        /// </summary>
        private const string NO_VALUE = "Нет";
        #endregion [Константы]

        #region [Поля]
        private readonly TabControl _tabs;
        private readonly List<DataGridView> _grids;
        private readonly TreeView _tree;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Связывает дерево с таблицами ЛС и строит его
        /// </summary>
        /// <param name="tabs">Вкладки, на которых лежат таблицы (по вкладке на таблицу)</param>
        /// <param name="grids">Таблицы ЛС по порядку номеров</param>
        /// <param name="tree">Дерево</param>
        /// <param name="menu">Контекстное меню дерева</param>
        public TreeLs(TabControl tabs, List<DataGridView> grids, TreeView tree, ContextMenuStrip menu)
        {
            this._tabs = tabs;
            this._grids = grids ?? throw new ArgumentNullException(nameof(grids));
            this._tree = tree ?? throw new ArgumentNullException(nameof(tree));

            this._tree.ContextMenuStrip = menu;
            foreach (DataGridView grid in this._grids)
            {
                grid.CellValueChanged += this.OnCellValueChanged;
            }
            this.UpdateTree();
        }
        #endregion [Конструктор]

        #region [Публичные методы]
        /// <summary>
        /// Перестраивает дерево по текущим значениям всех таблиц
        /// </summary>
        public void UpdateTree()
        {
            this._tree.BeginUpdate();
            try
            {
                this._tree.Nodes.Clear();
                for (int i = 0; i < this._grids.Count; i++)
                {
                    TreeNode node = new TreeNode(TabHelper.GetCaption(this._tabs, this._grids[i], i, "ЛС"));
                    this.FillNode(node, this._grids[i]);
                    this._tree.Nodes.Add(node);
                }
            }
            finally
            {
                this._tree.EndUpdate();
            }
        }
        #endregion [Публичные методы]

        #region [Закрытые методы]
        /// <summary>
        /// Узел "первая ячейка : последняя ячейка" на каждую строку, где последняя ячейка не
        /// пуста и не "Нет"
        /// </summary>
        private void FillNode(TreeNode node, DataGridView grid)
        {
            node.Nodes.Clear();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow || row.Cells.Count == 0)
                {
                    continue;
                }
                string value = Convert.ToString(row.Cells[row.Cells.Count - 1].Value);
                if (string.IsNullOrEmpty(value) || string.Equals(value, NO_VALUE, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                node.Nodes.Add(new TreeNode(Convert.ToString(row.Cells[0].Value) + " : " + value));
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int index = this._grids.IndexOf((DataGridView)sender);
            if (index < 0 || index >= this._tree.Nodes.Count)
            {
                return;
            }
            TreeNode node = this._tree.Nodes[index];
            bool wasExpanded = node.IsExpanded;
            this._tree.BeginUpdate();
            try
            {
                this.FillNode(node, this._grids[index]);
                if (wasExpanded)
                {
                    node.Expand();
                }
            }
            finally
            {
                this._tree.EndUpdate();
            }
        }
        #endregion [Закрытые методы]
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms.TreeViews
{
    /// <summary>
    /// Дерево ВЛС (виртуальной выходной логики): узел на каждый список, в нем - отмеченные
    /// сигналы списка. Отметка сигнала в любом списке сразу меняет дерево.
    /// </summary>
    public class TreeVls
    {
        #region [Константы]
        private const string EXPAND_TEXT = "Развернуть";
        private const string COLLAPSE_TEXT = "Свернуть";
        #endregion [Константы]

        #region [Поля]
        private readonly TabControl _tabs;
        private readonly List<CheckedListBox> _lists;
        private readonly TreeView _tree;
        private readonly Button _wrapButton;
        /// <summary>
        /// true - дерево развернуто кнопкой, при перестроении остается развернутым
        /// </summary>
        private bool _expanded;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Связывает дерево со списками ВЛС и строит его
        /// </summary>
        /// <param name="tabs">Вкладки, на которых лежат списки (по вкладке на список)</param>
        /// <param name="lists">Списки ВЛС по порядку номеров</param>
        /// <param name="tree">Дерево</param>
        /// <param name="menu">Контекстное меню дерева</param>
        /// <param name="wrapButton">Кнопка "Развернуть"/"Свернуть"</param>
        public TreeVls(TabControl tabs, List<CheckedListBox> lists, TreeView tree, ContextMenuStrip menu, Button wrapButton)
        {
            this._tabs = tabs;
            this._lists = lists ?? throw new ArgumentNullException(nameof(lists));
            this._tree = tree ?? throw new ArgumentNullException(nameof(tree));
            this._wrapButton = wrapButton;

            this._tree.ContextMenuStrip = menu;
            this._tree.NodeMouseDoubleClick += this.OnNodeMouseDoubleClick;
            foreach (CheckedListBox list in this._lists)
            {
                list.ItemCheck += this.OnItemCheck;
            }
            if (this._wrapButton != null)
            {
                this._wrapButton.Text = EXPAND_TEXT;
                this._wrapButton.Click += this.OnWrapButtonClick;
            }
            this.UpdateTree();
        }
        #endregion [Конструктор]

        #region [Публичные методы]
        /// <summary>
        /// Перестраивает дерево по текущим отметкам всех списков
        /// </summary>
        public void UpdateTree()
        {
            this._tree.BeginUpdate();
            try
            {
                this._tree.Nodes.Clear();
                for (int i = 0; i < this._lists.Count; i++)
                {
                    TreeNode node = new TreeNode(TabHelper.GetCaption(this._tabs, this._lists[i], i, "ВЛС"))
                    {
                        Tag = TabHelper.FindTabPage(this._tabs, this._lists[i], i)
                    };
                    this.FillNode(node, this._lists[i], -1, CheckState.Unchecked);
                    this._tree.Nodes.Add(node);
                }
                if (this._expanded)
                {
                    this._tree.ExpandAll();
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
        /// Заполняет узел отмеченными сигналами списка. changedIndex - сигнал, отметка которого
        /// еще только меняется на newState (ItemCheck приходит до изменения), -1 - такого нет.
        /// </summary>
        private void FillNode(TreeNode node, CheckedListBox list, int changedIndex, CheckState newState)
        {
            node.Nodes.Clear();
            for (int i = 0; i < list.Items.Count; i++)
            {
                CheckState state = i == changedIndex ? newState : list.GetItemCheckState(i);
                if (state != CheckState.Unchecked)
                {
                    node.Nodes.Add(new TreeNode(list.GetItemText(list.Items[i])));
                }
            }
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            int index = this._lists.IndexOf((CheckedListBox)sender);
            if (index < 0 || index >= this._tree.Nodes.Count)
            {
                return;
            }
            TreeNode node = this._tree.Nodes[index];
            bool wasExpanded = node.IsExpanded;
            this._tree.BeginUpdate();
            try
            {
                this.FillNode(node, this._lists[index], e.Index, e.NewValue);
                if (wasExpanded || this._expanded)
                {
                    node.Expand();
                }
            }
            finally
            {
                this._tree.EndUpdate();
            }
        }

        /// <summary>
        /// Двойной щелчок по сигналу открывает вкладку его списка
        /// </summary>
        private void OnNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Parent?.Tag is TabPage page && this._tabs != null)
            {
                this._tabs.SelectedTab = page;
            }
        }

        private void OnWrapButtonClick(object sender, EventArgs e)
        {
            this._expanded = !this._expanded;
            if (this._expanded)
            {
                this._tree.ExpandAll();
            }
            else
            {
                this._tree.CollapseAll();
            }
            this._wrapButton.Text = this._expanded ? COLLAPSE_TEXT : EXPAND_TEXT;
        }
        #endregion [Закрытые методы]
    }
}

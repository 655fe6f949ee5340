using System.Windows.Forms;

namespace SYREDOR.Forms.TreeViews
{
    /// <summary>
    /// Поиск вкладки, на которой лежит элемент, и подписи узла дерева по ней
    /// </summary>
    internal static class TabHelper
    {
        /// <summary>
        /// Вкладка tabs, содержащая control; если control не лежит на вкладках - вкладка с тем же
        /// номером, если она есть, иначе null
        /// </summary>
        internal static TabPage FindTabPage(TabControl tabs, Control control, int index)
        {
            if (tabs == null)
            {
                return null;
            }
            for (Control parent = control?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is TabPage page && tabs.TabPages.Contains(page))
                {
                    return page;
                }
            }
            return index < tabs.TabPages.Count ? tabs.TabPages[index] : null;
        }

        /// <summary>
        /// Текст вкладки элемента, а без вкладки (или с пустым текстом) - "prefix N"
        /// </summary>
        internal static string GetCaption(TabControl tabs, Control control, int index, string prefix)
        {
            TabPage page = FindTabPage(tabs, control, index);
            return string.IsNullOrEmpty(page?.Text) ? prefix + " " + (index + 1) : page.Text;
        }
    }
}

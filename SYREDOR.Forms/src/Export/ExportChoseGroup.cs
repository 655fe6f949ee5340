using System.Linq;
using System.Windows.Forms;

namespace SYREDOR.Forms.Export
{
    /// <summary>
    /// Выбор уставок для экспорта в HTML: все группы или одна
    /// </summary>
    public partial class ExportChoseGroup : Form
    {
        public ExportChoseGroup()
        {
            this.InitializeComponent();
            this._groupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Выбор после "ОК": ExportStruct.All или одна группа
        /// </summary>
        public ExportStruct ExportGroups
        {
            get
            {
                int group = this._groupComboBox.SelectedIndex;
                if (group == 0)
                {
                    return ExportStruct.All;
                }
                bool[] groups = Enumerable.Range(1, ExportStruct.GROUPS_COUNT).Select(i => i == group).ToArray();
                return new ExportStruct(groups[0], groups[1], groups[2], groups[3], groups[4], groups[5]);
            }
        }
    }
}

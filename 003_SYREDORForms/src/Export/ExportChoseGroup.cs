using System.Windows.Forms;

namespace SYREDOR.Forms.Export
{
    /// <summary>
    /// "Экспорт уставок в HTML": выбор всех групп уставок или одной из шести.
    /// </summary>
    public partial class ExportChoseGroup : Form
    {
        #region [Поля]
        private readonly RadioButton[] _groupRadioButtons;
        #endregion [Поля]

        #region [Конструктор]
        public ExportChoseGroup()
        {
            this.InitializeComponent();
            this._groupRadioButtons = new[]
            {
                this._group1RadioButton, this._group2RadioButton, this._group3RadioButton,
                this._group4RadioButton, this._group5RadioButton, this._group6RadioButton
            };
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Выбранные группы (читать после "ОК"): ExportStruct.All или одна группа
        /// </summary>
        public ExportStruct ExportGroups
        {
            get
            {
                if (this._allRadioButton.Checked)
                {
                    return ExportStruct.All;
                }
                return new ExportStruct(
                    this._groupRadioButtons[0].Checked,
                    this._groupRadioButtons[1].Checked,
                    this._groupRadioButtons[2].Checked,
                    this._groupRadioButtons[3].Checked,
                    this._groupRadioButtons[4].Checked,
                    this._groupRadioButtons[5].Checked);
            }
        }
        #endregion [Свойства]
    }
}

using System.Collections.Generic;
using System.Windows.Forms;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Выбор версии устройства из списка поддерживаемых версий.
    /// </summary>
    public partial class ChooseVersion : Form
    {
        #region [Конструктор]
        /// <summary>
        /// Создает диалог выбора версии
        /// </summary>
        /// <param name="versions">Версии для выбора; первая выбрана сразу</param>
        /// <param name="nodeName">Имя устройства для заголовка</param>
        public ChooseVersion(List<string> versions, string nodeName)
        {
            this.InitializeComponent();
            this.Text = "Выбор версии " + nodeName;

            if (versions != null)
            {
                foreach (string version in versions)
                {
                    this._versionComboBox.Items.Add(version);
                }
            }

            if (this._versionComboBox.Items.Count > 0)
            {
                this._versionComboBox.SelectedIndex = 0;
            }
            this._okButton.Enabled = this._versionComboBox.Items.Count > 0;
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Выбранная версия; пустая строка, если список пуст
        /// </summary>
        public string Vers => this._versionComboBox.SelectedItem as string ?? string.Empty;
        #endregion [Свойства]
    }
}

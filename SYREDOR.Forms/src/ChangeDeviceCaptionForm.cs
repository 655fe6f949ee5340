using System;
using System.Windows.Forms;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Изменение подписи устройства, которую показывает дерево проекта.
    /// </summary>
    public partial class ChangeDeviceCaptionForm : Form
    {
        #region [Поля]
        private string _caption;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Создает диалог с текущей подписью
        /// </summary>
        /// <param name="caption">Текущая подпись устройства</param>
        public ChangeDeviceCaptionForm(string caption)
        {
            this.InitializeComponent();
            this._caption = caption ?? string.Empty;
            this._captionTextBox.Text = this._caption;
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Подпись, введенная до нажатия "ОК" (без пробелов по краям); до него - исходная
        /// </summary>
        public string Caption => this._caption;
        #endregion [Свойства]

        #region [Обработчики]
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            this._caption = this._captionTextBox.Text.Trim();
        }
        #endregion [Обработчики]
    }
}

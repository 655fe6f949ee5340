/*
 * Copies a file from the device to a local path, copies a local file to the device, or deletes a
 * device file, all through one FileDriver built for the device. Each button handler asks the
 * driver to start an operation and passes the driver's bool result to Begin. Begin locks the
 * buttons and starts the marquee. The operation's callback finishes with End, which unlocks them
 * and shows the final message. Driver DataOk events reach the form through HandlerHelper and
 * append dots to the status text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;

namespace SYREDOR.Forms.FileSharing
{
    /// <summary>
    /// "Работа с файлами": чтение файла устройства на диск, запись файла в устройство, удаление.
    /// </summary>
    public partial class FileSharing : Form
    {
        private readonly Device _device;
        private readonly FileDriver _fileDriver;

        /// <summary>
        /// Only builds the controls; _fileDriver stays null unless the device constructor is used.
        /// </summary>
        public FileSharing()
        {
            this.InitializeComponent();
        }

        public FileSharing(Device device) : this()
        {
            this._device = device;
            this._fileDriver = new FileDriver(device, this);
            // Wrapped so that OnDataOk runs on the form's thread and is skipped once the form is
            // disposed or has no handle.
            this._fileDriver.DataOk += HandlerHelper.CreateActionHandler(this, this.OnDataOk);
        }

        #region [Обработчики кнопок]
        private void _browseButton_Click(object sender, EventArgs e)
        {
            // OverwritePrompt is off, so picking an existing file asks nothing. File.WriteAllBytes
            // replaces it when the read ends.
            using (var dialog = new SaveFileDialog { OverwritePrompt = false, FileName = this._deviceFileTextBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._localFileTextBox.Text = dialog.FileName;
                }
            }
        }

        private void _readButton_Click(object sender, EventArgs e)
        {
            // Captured at click time, so later edits to the box do not change where the read is
            // saved.
            string localFile = this._localFileTextBox.Text;
            this.Begin("Чтение файла из устройства", this._fileDriver.ReadFile((bytes, message) =>
            {
                // Bytes are saved only on OPERATION_OK; any other driver message is shown
                // unchanged. For example, a 1024-byte read shows "Файл прочитан (1024 байт)".
                if (message == FileDriver.OPERATION_OK)
                {
                    try
                    {
                        File.WriteAllBytes(localFile, bytes);
                        message = string.Format("Файл прочитан ({0} байт)", bytes.Length);
                    }
                    catch (Exception e)
                    {
                        message = "Не удалось записать локальный файл: " + e.Message;
                    }
                }
                this.End(message);
            }, this._deviceFileTextBox.Text));
        }

        private void _writeButton_Click(object sender, EventArgs e)
        {
            // End also re-enables the buttons even though no driver call was made.
            if (!File.Exists(this._localFileTextBox.Text))
            {
                this.End("Локальный файл не найден");
                return;
            }
            // The whole file is loaded into memory before the device write starts.
            byte[] data = File.ReadAllBytes(this._localFileTextBox.Text);
            this.Begin("Запись файла в устройство", this._fileDriver.WriteFile((ok, message) => this.End(message), data, this._deviceFileTextBox.Text));
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            this.Begin("Удаление файла", this._fileDriver.DeleteFile((ok, message) => this.End(message), this._deviceFileTextBox.Text));
        }
        #endregion [Обработчики кнопок]

        #region [Состояние]
        /// <summary>
        /// Начало операции; started = false - идет другая операция с устройством
        /// </summary>
        private void Begin(string status, bool started)
        {
            // When the driver refuses, the buttons and progress bar keep their current state.
            if (!started)
            {
                this._statusLabel.Text = "Идет другая операция с файлами устройства";
                return;
            }
            this._buttonsPanel.Enabled = false;
            this._progressBar.Style = ProgressBarStyle.Marquee;
            this._statusLabel.Text = status;
        }

        private void OnDataOk()
        {
            // Three DataOk events turn "Удаление файла" into "Удаление файла...".
            this._statusLabel.Text = this._statusLabel.Text + ".";
        }

        private void End(string message)
        {
            this._buttonsPanel.Enabled = true;
            this._progressBar.Style = ProgressBarStyle.Blocks;
            this._statusLabel.Text = message;
        }
        #endregion [Состояние]
    }
}

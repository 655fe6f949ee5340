using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Открывает TCP-соединение в фоне, не останавливая интерфейс; по желанию показывает
    /// окно "Подключение к ..." на время подключения.
    /// </summary>
    public partial class TcpConnectionForm : Form
    {
        #region [Константы]
        /// <summary>
        /// Наименьшее время ожидания подключения, мс
        /// </summary>
        private const int MIN_CONNECT_TIMEOUT = 1000;
        #endregion [Константы]

        #region [Поля]
        private volatile bool _complite;
        private volatile Socket _socket;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Создает окно подключения
        /// </summary>
        public TcpConnectionForm()
        {
            this.InitializeComponent();
        }
        #endregion [Конструктор]

        #region [Свойства]
        /// <summary>
        /// Подключение завершено (удачно или нет); становится true после задания Socket
        /// </summary>
        public bool Complite => this._complite;

        /// <summary>
        /// Подключенный сокет; null - подключиться не удалось
        /// </summary>
        public Socket Socket => this._socket;
        #endregion [Свойства]

        #region [Подключение]
        /// <summary>
        /// Начинает подключение и сразу возвращает управление. Итог - Socket и Complite.
        /// </summary>
        /// <param name="ip">IP-адрес устройства</param>
        /// <param name="port">TCP-порт</param>
        /// <param name="receiveTimeout">Таймаут приема и передачи, мс; ожидание подключения - не меньше 1000 мс</param>
        /// <param name="showForm">Показывать окно на время подключения</param>
        public void SocketConnection(string ip, int port, int receiveTimeout, bool showForm)
        {
            this._complite = false;
            this._socket = null;

            if (showForm)
            {
                this._messageLabel.Text = $"Подключение к {ip}:{port}...";
                this.Show();
            }

            Task.Run(() => Connect(ip, port, receiveTimeout)).ContinueWith(task =>
            {
                this._socket = task.Status == TaskStatus.RanToCompletion ? task.Result : null;
                this.Finish(showForm);
            });
        }

        /// <summary>
        /// Подключается к ip:port, ожидая не дольше таймаута; null - неудача
        /// </summary>
        private static Socket Connect(string ip, int port, int receiveTimeout)
        {
            if (!IPAddress.TryParse(ip?.Trim() ?? string.Empty, out IPAddress address))
            {
                return null;
            }

            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult result = socket.BeginConnect(address, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(Math.Max(receiveTimeout, MIN_CONNECT_TIMEOUT)))
                {
                    socket.Close();
                    return null;
                }

                socket.EndConnect(result);
                socket.ReceiveTimeout = receiveTimeout;
                socket.SendTimeout = receiveTimeout;
                socket.NoDelay = true;
                return socket;
            }
            catch (Exception)
            {
                socket.Close();
                return null;
            }
        }

        /// <summary>
        /// Закрывает окно (если оно показано) и последним выставляет Complite
        /// </summary>
        private void Finish(bool showForm)
        {
            if (showForm && this.IsHandleCreated && !this.IsDisposed)
            {
                try
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.Close();
                        this._complite = true;
                    }));
                    return;
                }
                catch (InvalidOperationException)
                {
                    // Окно уже закрыто - завершаем без него
                }
            }

            this._complite = true;
        }
        #endregion [Подключение]
    }
}

using System;
using System.Threading.Tasks;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;

namespace SYREDOR.Devices
{
    /// <summary>
    /// Обработчик событий устройства (чтение версии, порта)
    /// </summary>
    public delegate void Handler(object sender);

    public delegate void DeviceConnectStateChangedHandler(Device device);

    /// <summary>
    /// Устройство проекта: номер, канал связи, сведения о себе и чтения, общие для всех типов.
    /// Ответ о версии лежит в _infoSlot (по умолчанию 0x500..0x520), ответ о порте подключения -
    /// в 0x520..0x528, признак графического редактора - слово 0x528 (не ноль - редактор есть).
    /// </summary>
    public class Device
    {
        #region [Адреса]
        private const ushort PORT_START = 0x520;
        private const ushort PORT_END = 0x528;
        private const ushort GE_ADDRESS = 0x528;
        #endregion [Адреса]

        /// <summary>
        /// Область памяти устройства: слова с Start до End (не включая End)
        /// </summary>
        public struct slot
        {
            public ushort Start;
            public ushort End;

            public slot(ushort start, ushort end)
            {
                this.Start = start;
                this.End = end;
            }

            public ushort Size => (ushort)(this.End - this.Start);
        }

        #region [Поля]
        private byte _deviceNumber;
        private bool _isConnect;
        private ushort[] _versionBuffer;
        private ushort[] _portBuffer;
        private static bool _isEnableSignatures;

        /// <summary>
        /// Где читать ответ о версии
        /// </summary>
        public slot _infoSlot = new slot(0x500, 0x520);
        #endregion [Поля]

        #region [События]
        public event Handler _versionOk;
        public event Handler _versionFail;

        /// <summary>
        /// Неудача чтения версии в LoadVersionTask
        /// </summary>
        public event Handler _versionTaskFail;

        public event Handler _portOk;
        public event Handler _portFail;

        public event EventHandler<PortNumberChangedEventArgs> DeviceNumberChanged;

        public event DeviceConnectStateChangedHandler DeviceConnectStateChanged;

        /// <summary>
        /// Изменилось разрешение подписей сигналов
        /// </summary>
        public static event Action SignaturesStateChanged;
        #endregion [События]

        #region [Свойства]
        public DeviceDlgInfo DeviceDlgInfo { get; set; } = new DeviceDlgInfo();

        public Modbus MB { get; set; } = new Modbus();

        public DeviceInfo Info { get; set; } = new DeviceInfo();

        /// <summary>
        /// Подпись устройства, заданная пользователем
        /// </summary>
        public string Caption { get; set; } = string.Empty;

        public byte DeviceNumber
        {
            get { return this._deviceNumber; }
            set
            {
                if (this._deviceNumber == value) return;
                var args = new PortNumberChangedEventArgs(this._deviceNumber, value);
                this._deviceNumber = value;
                this.DeviceNumberChanged?.Invoke(this, args);
            }
        }

        /// <summary>
        /// Устройство на связи: канал открыт и последний обмен удался
        /// </summary>
        public bool IsConnect
        {
            get { return this._isConnect; }
            set
            {
                if (this._isConnect == value) return;
                this._isConnect = value;
                this.DeviceConnectStateChanged?.Invoke(this);
            }
        }

        public string DeviceVersion
        {
            get { return this.Info.Version; }
            set { this.Info.Version = value; }
        }

        /// <summary>
        /// Версия читается из устройства у устройств с версиями
        /// </summary>
        public bool HaveVersion => this is IDeviceVersion;

        public string DeviceType => this.Info.Name;

        public int PortNum => this.DeviceDlgInfo.PortNumber;

        /// <summary>
        /// Подписи сигналов разрешены
        /// </summary>
        public static bool IsEnableSignatures
        {
            get { return _isEnableSignatures; }
            set
            {
                _isEnableSignatures = value;
                SignaturesStateChanged?.Invoke();
            }
        }
        #endregion [Свойства]

        #region [Чтение версии и порта]
        /// <summary>
        /// Читает ответ о версии в фоне; итог - _versionOk или _versionFail
        /// </summary>
        public void LoadVersion(object sender)
        {
            this.MB.ReadAsync("version" + this.DeviceNumber, this.DeviceNumber, this._infoSlot.Start, this._infoSlot.Size)
                .ContinueWith(t =>
                {
                    if (t.Status == TaskStatus.RanToCompletion)
                    {
                        this._versionBuffer = t.Result;
                        this.IsConnect = true;
                        this._versionOk?.Invoke(sender);
                    }
                    else
                    {
                        this.IsConnect = false;
                        this._versionFail?.Invoke(sender);
                    }
                });
        }

        /// <summary>
        /// Читает ответ о версии и ждет итога; при неудаче IsConnect сбрасывается до вызова
        /// _versionTaskFail
        /// </summary>
        public void LoadVersionTask(object sender)
        {
            Task<ushort[]> read = this.MB.ReadAsync("version on task" + this.DeviceNumber, this.DeviceNumber,
                this._infoSlot.Start, this._infoSlot.Size);
            try
            {
                this._versionBuffer = read.Result;
                this.IsConnect = true;
                this._versionOk?.Invoke(sender);
            }
            catch (AggregateException)
            {
                this.IsConnect = false;
                this._versionTaskFail?.Invoke(sender);
            }
        }

        /// <summary>
        /// Читает ответ о порте подключения в фоне; итог - _portOk или _portFail
        /// </summary>
        public void LoadPort(object sender)
        {
            this.MB.ReadAsync("port" + this.DeviceNumber, this.DeviceNumber, PORT_START, PORT_END - PORT_START)
                .ContinueWith(t =>
                {
                    if (t.Status == TaskStatus.RanToCompletion)
                    {
                        this._portBuffer = t.Result;
                        this._portOk?.Invoke(sender);
                    }
                    else
                    {
                        this._portFail?.Invoke(sender);
                    }
                });
        }

        /// <summary>
        /// Разбирает прочитанный ответ о версии в Info
        /// </summary>
        public virtual void InitVersion()
        {
            if (this._versionBuffer != null)
            {
                this.Info.InitVersion(this._versionBuffer);
            }
        }

        public void InitPort()
        {
            if (this._portBuffer != null)
            {
                this.Info.InitConnectionPort(this._portBuffer);
            }
        }

        /// <summary>
        /// Читает признак графического редактора (не ноль - редактор есть)
        /// </summary>
        public void InitGE()
        {
            try
            {
                this.Info.HaveGraphicEditor = this.MB.ReadAsync("GE" + this.DeviceNumber, this.DeviceNumber, GE_ADDRESS, 1).Result[0] != 0;
            }
            catch (AggregateException)
            {
                this.Info.HaveGraphicEditor = false;
            }
        }
        #endregion [Чтение версии и порта]

        #region [Запись бита]
        /// <summary>
        /// Ставит в очередь запись бита (функция 5) и не ждет ее
        /// </summary>
        public void SetBit(byte deviceNumber, ushort address, bool value, string queryName, object sender)
        {
            this.MB.WriteCoilAsync(queryName + deviceNumber, deviceNumber, address, value);
        }

        /// <summary>
        /// Записывает бит после паузы pause; true - устройство подтвердило запись
        /// </summary>
        public async Task<bool> SetBitAsync(byte deviceNumber, ushort address, bool value, string queryName, object sender,
            TimeSpan pause = default)
        {
            try
            {
                await Task.Delay(pause);
                return await this.MB.WriteCoilAsync(queryName + deviceNumber, deviceNumber, address, value);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion [Запись бита]
    }
}

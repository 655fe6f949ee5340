using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Unicon.Common.Connection;

namespace SYREDOR.Devices.MemoryEntityClasses.FileOperations
{
    /// <summary>
    /// Обмен файлами с файловой системой устройства через регистры Modbus.
    /// Протокол (слова, старший байт первым при передаче по Modbus):
    /// - запрос пишется функцией 16 с адреса 0xE000: [0] операция (1 - чтение части, 2 - запись
    ///   части, 3 - удаление), [1..2] смещение в файле (старшее, младшее слово), [3] число байт
    ///   данных (до 160), [4..35] имя файла (ASCII, 64 байта, дополнено нулями), [36..115] данные
    ///   записи (младший байт слова первым);
    /// - ответ читается функцией 3 с адреса 0xE100 (84 слова): [0] состояние (0 - выполнено,
    ///   1 - файл не найден, иначе - ошибка, ее текст в данных), [1..2] размер файла, [3] число
    ///   байт данных, [4..83] данные (младший байт слова первым).
    /// Запись со смещением 0 создает файл заново. Пока идет операция с устройством, следующая
    /// не начинается.
    /// </summary>
    public class FileDriver
    {
        #region [Константы]
        public const string OPERATION_OK = "Операция успешно выполнена";
        public const string FILE_NOT_FOUND = "Файл не найден";
        private const string NO_ANSWER = "Устройство не отвечает";
        private const ushort REQUEST_ADDRESS = 0xE000;
        private const ushort ANSWER_ADDRESS = 0xE100;
        private const int NAME_WORDS = 32;
        private const int PART_BYTES = 160;
        private const ushort READ = 1;
        private const ushort WRITE = 2;
        private const ushort DELETE = 3;
        #endregion [Константы]

        /// <summary>
        /// Устройства, с которыми идет операция
        /// </summary>
        private static readonly HashSet<Device> _busyDevices = new HashSet<Device>();

        private readonly Device _device;
        private readonly Control _owner;

        /// <param name="owner">Элемент, в потоке которого вызываются обработчики итога</param>
        public FileDriver(Device device, Control owner)
        {
            this._device = device;
            this._owner = owner;
        }

        /// <summary>
        /// Передана очередная часть файла
        /// </summary>
        public event Action DataOk;

        /// <summary>
        /// Имя корневого элемента файлов устройства данного типа
        /// </summary>
        public string GetDeviceType(string name)
        {
            return name.ToUpperInvariant();
        }

        /// <summary>
        /// Читает файл; итог - байты файла (пустой массив при ошибке) и сообщение. false - идет
        /// другая операция, обработчик не будет вызван.
        /// </summary>
        public bool ReadFile(Action<byte[], string> callback, string fileName)
        {
            return this.Start(async () =>
            {
                var file = new List<byte>();
                uint size;
                do
                {
                    ushort[] answer = await this.Exchange(READ, (uint)file.Count, PART_BYTES, fileName, new byte[0]);
                    size = ((uint)answer[1] << 16) | answer[2];
                    file.AddRange(Common.TOBYTES(answer.Skip(4).ToArray(), false).Take(answer[3]));
                    if (answer[3] == 0) break;
                } while (file.Count < size);
                return file.ToArray();
            }, (bytes, message) => callback(bytes ?? new byte[0], message));
        }

        /// <summary>
        /// Записывает файл; итог - успех и сообщение
        /// </summary>
        public bool WriteFile(Action<bool, string> callback, byte[] data, string fileName)
        {
            return this.Start(async () =>
            {
                int offset = 0;
                do
                {
                    byte[] part = data.Skip(offset).Take(PART_BYTES).ToArray();
                    await this.Exchange(WRITE, (uint)offset, part.Length, fileName, part);
                    offset += part.Length;
                } while (offset < data.Length);
                return data;
            }, (bytes, message) => callback(bytes != null, message));
        }

        /// <summary>
        /// Удаляет файл; итог - успех и сообщение
        /// </summary>
        public bool DeleteFile(Action<bool, string> callback, string fileName)
        {
            return this.Start(async () =>
            {
                await this.Exchange(DELETE, 0, 0, fileName, new byte[0]);
                return new byte[0];
            }, (bytes, message) => callback(bytes != null, message));
        }

        /// <summary>
        /// Запускает операцию, если с устройством не идет другая; итог (null при ошибке)
        /// передается в потоке владельца
        /// </summary>
        private bool Start(Func<Task<byte[]>> operation, Action<byte[], string> result)
        {
            lock (_busyDevices)
            {
                if (!_busyDevices.Add(this._device)) return false;
            }
            Task.Run(async () =>
            {
                byte[] bytes = null;
                string message;
                try
                {
                    bytes = await operation();
                    message = OPERATION_OK;
                }
                catch (FileDriverException e)
                {
                    message = e.Message;
                }
                catch (Exception)
                {
                    message = NO_ANSWER;
                }
                lock (_busyDevices)
                {
                    _busyDevices.Remove(this._device);
                }
                if (this._owner != null && this._owner.IsHandleCreated)
                {
                    this._owner.BeginInvoke(result, bytes, message);
                }
                else
                {
                    result(bytes, message);
                }
            });
            return true;
        }

        /// <summary>
        /// Один запрос к файловой системе и ответ на него
        /// </summary>
        private async Task<ushort[]> Exchange(ushort operation, uint offset, int count, string fileName, byte[] data)
        {
            var request = new List<ushort> { operation, (ushort)(offset >> 16), (ushort)offset, (ushort)count };
            request.AddRange(Common.TOWORDS(Encoding.ASCII.GetBytes(fileName.PadRight(NAME_WORDS * 2, '\0')), true).Take(NAME_WORDS));
            request.AddRange(Common.TOWORDS(data, false));
            string query = "file" + this._device.DeviceNumber;
            await this._device.MB.WriteAsync(query, this._device.DeviceNumber, REQUEST_ADDRESS, request.ToArray());
            ushort[] answer = await this._device.MB.ReadAsync(query, this._device.DeviceNumber, ANSWER_ADDRESS, 4 + PART_BYTES / 2);
            switch (answer[0])
            {
                case 0:
                    this.DataOk?.Invoke();
                    return answer;
                case 1:
                    throw new FileDriverException(FILE_NOT_FOUND);
                default:
                    throw new FileDriverException(Encoding.ASCII.GetString(Common.TOBYTES(answer.Skip(4).ToArray(), false), 0, Math.Min((int)answer[3], PART_BYTES)));
            }
        }

        /// <summary>
        /// Ошибка, о которой сообщило устройство
        /// </summary>
        private class FileDriverException : Exception
        {
            public FileDriverException(string message) : base(message)
            {
            }
        }
    }
}

/*
 * Runs Modbus master exchanges over one channel and puts them in order through a private queue.
 * Read and Write calls wrap a function 3, 16 or 5 request in a Query and return a task at once. A
 * single background thread takes queries in arrival order and runs them one at a time, completing
 * each task with the result or the exception. ModbusType TCP uses MBAP frames over the socket; any
 * other type uses RTU frames with CRC16, sent over the socket when one is set, otherwise over the
 * serial stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Unicon.Common.Logging;

namespace SYREDOR.MBServer
{
    /// <summary>
    /// Ошибка обмена: устройство вернуло исключение Modbus или искаженный ответ.
    /// </summary>
    public class ModbusException : Exception
    {
        public ModbusException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Обмен Modbus с одним каналом связи: последовательный порт (RTU), Modbus TCP или кадры RTU
    /// поверх TCP (TCP_EN). Запросы выполняются по одному в очереди канала; запрос, еще не
    /// начатый, можно снять по имени.
    /// </summary>
    public class Modbus : IDisposable
    {
        #region [Очередь запросов]
        private class Query
        {
            public string Name;
            public Action Run;
            public Action Cancel;
        }

        /// <summary>
        /// _queries serves as both the lock and the Monitor signal object shared by callers and the
        /// worker thread.
        /// </summary>
        private readonly List<Query> _queries = new List<Query>();
        /// <summary>
        /// Started by the first AddQuery and then kept; because it is a background thread, it does
        /// not keep the process alive.
        /// </summary>
        private Thread _worker;
        #endregion [Очередь запросов]

        private Socket _socket;
        /// <summary>
        /// The MBAP transaction id goes up by one before each TCP request; being a ushort, it wraps
        /// from 65535 to 0.
        /// </summary>
        private ushort _transactionId;

        public Modbus() : this(new RtuConnection(0))
        {
        }

        public Modbus(RtuConnection connection)
        {
            this.RtuConnection = connection;
        }

        public RtuConnection RtuConnection { get; private set; }

        public ModbusType ModbusType { get; private set; } = ModbusType.RTU;

        /// <summary>
        /// Связь идет через сетевое соединение
        /// </summary>
        public bool NetworkEnabled => this._socket != null;

        /// <summary>
        /// Запись обмена в журнал Logger
        /// </summary>
        public bool Logging { get; set; }

        public int BaudeRate => this.RtuConnection.BaudeRate;

        /// <summary>
        /// Канал открыт: сетевое соединение задано или порт открыт
        /// </summary>
        public bool Opened => this.NetworkEnabled || this.RtuConnection.Opened;

        public void SetNewRtuConnection(RtuConnection connection)
        {
            this.RtuConnection = connection;
            this.RtuConnection.Open();
        }

        /// <summary>
        /// The socket is neither opened nor checked here; type decides the framing that Exchange
        /// uses over it.
        /// </summary>
        public void SetNetworkConnection(Socket socket, ModbusType type)
        {
            this._socket = socket;
            this.ModbusType = type;
        }

        public void SetModbusType(ModbusType type)
        {
            this.ModbusType = type;
        }

        #region [Запросы]
        /// <summary>
        /// Чтение регистров хранения (функция 3)
        /// </summary>
        public Task<ushort[]> ReadAsync(string queryName, byte slave, ushort start, ushort count)
        {
            return this.AddQuery(queryName, () => this.ReadHoldingRegisters(slave, start, count));
        }

        /// <summary>
        /// Запись регистров (функция 16)
        /// </summary>
        public Task<bool> WriteAsync(string queryName, byte slave, ushort start, ushort[] values)
        {
            return this.AddQuery(queryName, () =>
            {
                this.WriteMultipleRegisters(slave, start, values);
                return true;
            });
        }

        /// <summary>
        /// Запись одного бита (функция 5)
        /// </summary>
        public Task<bool> WriteCoilAsync(string queryName, byte slave, ushort address, bool value)
        {
            return this.AddQuery(queryName, () =>
            {
                this.WriteSingleCoil(slave, address, value);
                return true;
            });
        }

        /// <summary>
        /// Снимает из очереди еще не выполненные запросы с этим именем
        /// </summary>
        public void RemoveQuery(string queryName)
        {
            List<Query> removed;
            lock (this._queries)
            {
                // A query the worker has already taken is no longer in the list, so it runs to the
                // end; only waiting queries with this name have their tasks canceled.
                removed = this._queries.Where(q => q.Name == queryName).ToList();
                this._queries.RemoveAll(q => q.Name == queryName);
            }
            removed.ForEach(q => q.Cancel());
        }

        private Task<T> AddQuery<T>(string queryName, Func<T> exchange)
        {
            // RunContinuationsAsynchronously stops awaiting code from running inline on the worker
            // or on the canceling thread, so a slow continuation cannot hold up the queue.
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            var query = new Query
            {
                Name = queryName,
                Cancel = () => completion.TrySetCanceled(),
                Run = () =>
                {
                    // Any exception from the exchange, including IOException and ModbusException,
                    // faults the caller's task instead of reaching the worker loop.
                    try
                    {
                        completion.TrySetResult(exchange());
                    }
                    catch (Exception e)
                    {
                        completion.TrySetException(e);
                    }
                }
            };
            lock (this._queries)
            {
                this._queries.Add(query);
                // The worker is created under the same lock as the enqueue, so only one thread is
                // ever started for each instance.
                if (this._worker == null)
                {
                    this._worker = new Thread(this.ProcessQueries) { IsBackground = true, Name = "Modbus" };
                    this._worker.Start();
                }
                // Pulse wakes the worker if it is blocked in Monitor.Wait, and it must be called
                // while holding the lock.
                Monitor.Pulse(this._queries);
            }
            return completion.Task;
        }

        private void ProcessQueries()
        {
            while (true)
            {
                Query query;
                lock (this._queries)
                {
                    // The loop tests Count again after every wake, because the list can be empty
                    // again by the time the lock is regained, for example after RemoveQuery.
                    while (this._queries.Count == 0)
                    {
                        Monitor.Wait(this._queries);
                    }
                    query = this._queries[0];
                    this._queries.RemoveAt(0);
                }
                // Run is called outside the lock, so new queries can be queued while an exchange
                // is in progress.
                query.Run();
            }
        }
        #endregion [Запросы]

        #region [Функции Modbus]
        public ushort[] ReadHoldingRegisters(byte slave, ushort start, ushort count)
        {
            // Start and count go big-endian; for example, start 0x500 with count 0x20 gives the
            // PDU 03 05 00 00 20.
            byte[] answer = this.Exchange(slave, new byte[] { 3, (byte)(start >> 8), (byte)start, (byte)(count >> 8), (byte)count });
            // A valid answer is the function code, a byte count of 2×count, then the data; for
            // count 32 the PDU must be 66 bytes with answer[1] equal to 64.
            if (answer.Length < 2 || answer[1] != count * 2 || answer.Length != 2 + count * 2)
            {
                throw new ModbusException("Неверная длина ответа");
            }
            var result = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = (ushort)((answer[2 + i * 2] << 8) | answer[3 + i * 2]);
            }
            return result;
        }

        public void WriteMultipleRegisters(byte slave, ushort start, ushort[] values)
        {
            // PDU layout is code, start, register count, byte count, then each value high byte
            // first; 3 values make a 12-byte PDU.
            var request = new byte[6 + values.Length * 2];
            request[0] = 16;
            request[1] = (byte)(start >> 8);
            request[2] = (byte)start;
            request[3] = (byte)(values.Length >> 8);
            request[4] = (byte)values.Length;
            request[5] = (byte)(values.Length * 2);
            for (int i = 0; i < values.Length; i++)
            {
                request[6 + i * 2] = (byte)(values[i] >> 8);
                request[7 + i * 2] = (byte)values[i];
            }
            this.Exchange(slave, request);
        }

        public void WriteSingleCoil(byte slave, ushort address, bool value)
        {
            // The coil value is sent as FF 00 for on and 00 00 for off.
            this.Exchange(slave, new byte[] { 5, (byte)(address >> 8), (byte)address, (byte)(value ? 0xFF : 0), 0 });
        }

        /// <summary>
        /// Отправляет PDU устройству slave и возвращает PDU ответа
        /// </summary>
        private byte[] Exchange(byte slave, byte[] pdu)
        {
            if (!this.Opened)
            {
                throw new IOException("Канал связи закрыт");
            }
            byte[] answer = this.ModbusType == ModbusType.TCP ? this.ExchangeTcp(slave, pdu) : this.ExchangeRtu(slave, pdu);
            // A set high bit in the function code marks a Modbus exception reply, and answer[1]
            // then holds the exception code.
            if ((answer[0] & 0x80) != 0)
            {
                throw new ModbusException("Устройство вернуло ошибку " + answer[1]);
            }
            if (answer[0] != pdu[0])
            {
                throw new ModbusException("Неверный код функции в ответе");
            }
            return answer;
        }

        private byte[] ExchangeRtu(byte slave, byte[] pdu)
        {
            // The RTU frame is the slave address, the PDU, then the CRC low byte and high byte;
            // the CRC covers every byte before it.
            var frame = new byte[pdu.Length + 3];
            frame[0] = slave;
            Array.Copy(pdu, 0, frame, 1, pdu.Length);
            ushort crc = CRC16.CalcCrcFast(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);

            // With ownsSocket false, the stream does not own the socket, which stays under the
            // control of Dispose.
            Stream stream = this.NetworkEnabled ? new NetworkStream(this._socket, false) : this.RtuConnection.Stream;
            this.Send(stream, frame);
            // The first 3 bytes (address, function, and the byte count or first data byte) are
            // enough to tell how long the rest of the answer is.
            byte[] head = ReadExactly(stream, 3);
            // Длина остатка кадра: ошибка - код и CRC, чтение - счетчик байт и CRC, запись - 5 байт.
            int rest = (head[1] & 0x80) != 0 ? 2 : head[1] == 3 ? head[2] + 2 : 5;
            // Example: a 32-register read from slave 1 starts 01 03 40, so rest is 64 + 2 and the
            // whole frame is 69 bytes.
            byte[] answer = head.Concat(ReadExactly(stream, rest)).ToArray();
            this.LogFrame("<- ", answer);
            // The CRC and the address are checked only after the whole frame has been read, so a
            // bad frame is still drained from the stream.
            ushort answerCrc = CRC16.CalcCrcFast(answer, answer.Length - 2);
            if (answer[answer.Length - 2] != (byte)answerCrc || answer[answer.Length - 1] != (byte)(answerCrc >> 8) || answer[0] != slave)
            {
                throw new ModbusException("Ошибка контрольной суммы");
            }
            return answer.Skip(1).Take(answer.Length - 3).ToArray();
        }

        private byte[] ExchangeTcp(byte slave, byte[] pdu)
        {
            ushort id = ++this._transactionId;
            var frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(id >> 8);
            frame[1] = (byte)id;
            // Bytes 2 and 3, the protocol id, stay 0 from array initialization; the length field
            // counts the unit id plus the PDU.
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = slave;
            Array.Copy(pdu, 0, frame, 7, pdu.Length);

            var stream = new NetworkStream(this._socket, false);
            this.Send(stream, frame);
            byte[] head = ReadExactly(stream, 7);
            int length = (head[4] << 8) | head[5];
            // The MBAP length includes the unit id already read in the header, so length - 1 PDU
            // bytes remain.
            byte[] answer = ReadExactly(stream, length - 1);
            this.LogFrame("<- ", head.Concat(answer).ToArray());
            // The reply is matched to this request by transaction id and unit id, and a mismatch
            // fails this query.
            if (head[0] != frame[0] || head[1] != frame[1] || head[6] != slave)
            {
                throw new ModbusException("Ответ на другой запрос");
            }
            return answer;
        }

        private void Send(Stream stream, byte[] frame)
        {
            this.LogFrame("-> ", frame);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so reading repeats until count bytes
        /// have arrived; a return of 0 means the other side closed the connection.
        /// </summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    throw new IOException("Соединение закрыто устройством");
                }
                offset += read;
            }
            return buffer;
        }

        private void LogFrame(string direction, byte[] frame)
        {
            if (this.Logging)
            {
                Logger.AddMessageToLog(direction + BitConverter.ToString(frame).Replace("-", " "));
            }
        }
        #endregion [Функции Modbus]

        /// <summary>
        /// Закрывает канал и снимает все ожидающие запросы
        /// </summary>
        public void Dispose()
        {
            List<Query> removed;
            lock (this._queries)
            {
                // Queued queries get canceled tasks; a query already running on the worker is not
                // affected.
                removed = this._queries.ToList();
                this._queries.Clear();
            }
            removed.ForEach(q => q.Cancel());
            if (this._socket != null)
            {
                this._socket.Close();
                this._socket = null;
            }
            this.RtuConnection.Close();
        }
    }
}

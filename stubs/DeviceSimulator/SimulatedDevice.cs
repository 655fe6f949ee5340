using System;
using System.Text;

namespace SYREDOR.DeviceSimulator
{
    /// <summary>
    /// Память устройства (65536 слов и 65536 катушек) и разбор одного запроса Modbus (PDU).
    /// Не знает ничего о транспорте: TCP и RTU-слушатели снимают свой заголовок, отдают сюда
    /// адрес и PDU и получают PDU ответа (или null - не отвечать). Новые области (например,
    /// файловое хранилище устройства) добавляются здесь, в HandleRequest, не трогая транспорт.
    /// </summary>
    public class SimulatedDevice
    {
        #region [Коды Modbus]
        public const byte FN_READ_COILS = 1;
        public const byte FN_READ_HOLDING = 3;
        public const byte FN_WRITE_COIL = 5;
        public const byte FN_WRITE_MULTIPLE = 16;

        public const byte EX_ILLEGAL_FUNCTION = 1;
        public const byte EX_ILLEGAL_ADDRESS = 2;
        public const byte EX_ILLEGAL_VALUE = 3;

        private const int MEMORY_SIZE = 0x10000;
        #endregion [Коды Modbus]

        #region [Поля]
        private readonly byte _number;
        private readonly ushort[] _registers = new ushort[MEMORY_SIZE];
        private readonly bool[] _coils = new bool[MEMORY_SIZE];
        private readonly object _sync = new object();
        #endregion [Поля]

        /// <summary>
        /// Устройство с адресом (номером) number на линии
        /// </summary>
        public SimulatedDevice(byte number)
        {
            this._number = number;
        }

        /// <summary>
        /// Адрес устройства, на который оно отвечает
        /// </summary>
        public byte Number => this._number;

        /// <summary>
        /// Файловая система (null - нет)
        /// </summary>
        public FileStore Files { get; set; }

        #region [Память]
        /// <summary>
        /// Записать слова с адреса start
        /// </summary>
        public void WriteRegisters(int start, ushort[] values)
        {
            lock (this._sync)
            {
                Array.Copy(values, 0, this._registers, start, values.Length);
            }
        }

        /// <summary>
        /// Прочитать count слов с адреса start
        /// </summary>
        public ushort[] ReadRegisters(int start, int count)
        {
            ushort[] result = new ushort[count];
            lock (this._sync)
            {
                Array.Copy(this._registers, start, result, 0, count);
            }
            return result;
        }

        /// <summary>
        /// Записать текст ASCII в words слов с адреса start: по два символа в слове,
        /// первый символ в старшем байте; остаток области - нули, лишние символы отбрасываются
        /// </summary>
        public void WriteText(int start, int words, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            ushort[] values = new ushort[words];
            for (int i = 0; i < bytes.Length && i < words * 2; i++)
            {
                values[i / 2] |= (ushort)(i % 2 == 0 ? bytes[i] << 8 : bytes[i]);
            }
            this.WriteRegisters(start, values);
        }
        #endregion [Память]

        #region [Разбор запроса]
        /// <summary>
        /// Обработать запрос pdu (код функции и данные), пришедший на адрес slave.
        /// Возвращает PDU ответа или null, если отвечать не надо (чужой адрес, пустой запрос).
        /// </summary>
        public byte[] HandleRequest(byte slave, byte[] pdu)
        {
            if (slave != this._number || pdu == null || pdu.Length == 0)
            {
                return null;
            }
            byte fn = pdu[0];
            switch (fn)
            {
                case FN_READ_HOLDING: return this.ReadHolding(pdu);
                case FN_WRITE_MULTIPLE: return this.WriteMultiple(pdu);
                case FN_WRITE_COIL: return this.WriteCoil(pdu);
                case FN_READ_COILS: return this.ReadCoils(pdu);
                default: return Error(fn, EX_ILLEGAL_FUNCTION);
            }
        }

        /// <summary>
        /// Функция 3: чтение 1..125 слов
        /// </summary>
        private byte[] ReadHolding(byte[] pdu)
        {
            if (pdu.Length != 5) return Error(pdu[0], EX_ILLEGAL_VALUE);
            int start = Word(pdu, 1);
            int count = Word(pdu, 3);
            if (count < 1 || count > 125) return Error(pdu[0], EX_ILLEGAL_VALUE);
            if (start + count > MEMORY_SIZE) return Error(pdu[0], EX_ILLEGAL_ADDRESS);

            ushort[] values = this.ReadRegisters(start, count);
            byte[] reply = new byte[2 + count * 2];
            reply[0] = pdu[0];
            reply[1] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                reply[2 + i * 2] = (byte)(values[i] >> 8);
                reply[3 + i * 2] = (byte)values[i];
            }
            return reply;
        }

        /// <summary>
        /// Функция 16: запись 1..123 слов; ответ - начало и количество
        /// </summary>
        private byte[] WriteMultiple(byte[] pdu)
        {
            if (pdu.Length < 6) return Error(pdu[0], EX_ILLEGAL_VALUE);
            int start = Word(pdu, 1);
            int count = Word(pdu, 3);
            if (count < 1 || count > 123 || pdu[5] != count * 2 || pdu.Length != 6 + count * 2)
            {
                return Error(pdu[0], EX_ILLEGAL_VALUE);
            }
            if (start + count > MEMORY_SIZE) return Error(pdu[0], EX_ILLEGAL_ADDRESS);

            ushort[] values = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = (ushort)Word(pdu, 6 + i * 2);
            }
            this.WriteRegisters(start, values);
            if (this.Files != null && start == FileStore.REQUEST_ADDRESS)
            {
                this.WriteRegisters(FileStore.ANSWER_ADDRESS, this.Files.Handle(this.ReadRegisters(start, FileStore.REQUEST_WORDS)));
            }
            return new byte[] { pdu[0], pdu[1], pdu[2], pdu[3], pdu[4] };
        }

        /// <summary>
        /// Функция 5: запись одной катушки (0xFF00 - вкл, 0x0000 - выкл); ответ - эхо запроса
        /// </summary>
        private byte[] WriteCoil(byte[] pdu)
        {
            if (pdu.Length != 5) return Error(pdu[0], EX_ILLEGAL_VALUE);
            int address = Word(pdu, 1);
            int value = Word(pdu, 3);
            if (value != 0xFF00 && value != 0x0000) return Error(pdu[0], EX_ILLEGAL_VALUE);
            lock (this._sync)
            {
                this._coils[address] = value == 0xFF00;
            }
            return (byte[])pdu.Clone();
        }

        /// <summary>
        /// Функция 1: чтение 1..2000 катушек, биты упакованы младшим вперёд
        /// </summary>
        private byte[] ReadCoils(byte[] pdu)
        {
            if (pdu.Length != 5) return Error(pdu[0], EX_ILLEGAL_VALUE);
            int start = Word(pdu, 1);
            int count = Word(pdu, 3);
            if (count < 1 || count > 2000) return Error(pdu[0], EX_ILLEGAL_VALUE);
            if (start + count > MEMORY_SIZE) return Error(pdu[0], EX_ILLEGAL_ADDRESS);

            int byteCount = (count + 7) / 8;
            byte[] reply = new byte[2 + byteCount];
            reply[0] = pdu[0];
            reply[1] = (byte)byteCount;
            lock (this._sync)
            {
                for (int i = 0; i < count; i++)
                {
                    if (this._coils[start + i])
                    {
                        reply[2 + i / 8] |= (byte)(1 << (i % 8));
                    }
                }
            }
            return reply;
        }

        /// <summary>
        /// Ответ-исключение: функция | 0x80, код
        /// </summary>
        private static byte[] Error(byte fn, byte code)
        {
            return new byte[] { (byte)(fn | 0x80), code };
        }

        /// <summary>
        /// Слово big-endian из буфера
        /// </summary>
        private static int Word(byte[] buffer, int offset)
        {
            return (buffer[offset] << 8) | buffer[offset + 1];
        }
        #endregion [Разбор запроса]
    }
}

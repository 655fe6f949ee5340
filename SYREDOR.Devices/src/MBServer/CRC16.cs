namespace SYREDOR.MBServer
{
    /// <summary>
    /// Контрольная сумма Modbus RTU (полином 0xA001, начальное значение 0xFFFF).
    /// </summary>
    public static class CRC16
    {
        private static readonly ushort[] _table = CreateTable();

        private static ushort[] CreateTable()
        {
            var table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                ushort crc = (ushort)i;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
                table[i] = crc;
            }
            return table;
        }

        /// <summary>
        /// Контрольная сумма первых length байт буфера (табличный расчет).
        /// </summary>
        public static ushort CalcCrcFast(byte[] buffer, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc = (ushort)((crc >> 8) ^ _table[(crc ^ buffer[i]) & 0xFF]);
            }
            return crc;
        }

        /// <summary>
        /// Контрольная сумма всего буфера в порядке передачи: младший байт, затем старший.
        /// </summary>
        public static byte[] GetModbusCrc16(byte[] buffer)
        {
            ushort crc = CalcCrcFast(buffer, buffer.Length);
            return new[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }
    }
}

namespace SYREDOR.MBServer
{
    /// <summary>
    /// Вид обмена с устройством. RTU - обмен по умолчанию (последовательный порт),
    /// TCP - Modbus TCP, TCP_EN - кадры RTU поверх TCP-сокета.
    /// </summary>
    public enum ModbusType
    {
        DEFAULT,
        RTU = DEFAULT,
        TCP,
        TCP_EN,
        PARAMETERS,
        FILE_SYSTEM
    }
}

using System.Collections.Generic;

namespace Unicon.Common.Connection
{
    /// <summary>
    /// Настройка последовательных портов, через которые идет обмен.
    /// </summary>
    public interface IRtuConnectionService
    {
        /// <summary>
        /// Поднимает таймаут ответа порта до timeout, если он меньше
        /// </summary>
        void SetMaxTimeoutIfLess(int portNum, int timeout);

        /// <summary>
        /// Переоткрывает уже открытые порты из списка, чтобы применить их настройки
        /// </summary>
        void TryUpdateExistingPortsConfiguration(List<string> ports);
    }
}

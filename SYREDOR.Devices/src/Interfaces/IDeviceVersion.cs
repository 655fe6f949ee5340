using System;
using System.Collections.Generic;

namespace SYREDOR.Interfaces
{
    /// <summary>
    /// Устройство с версиями: список версий и формы текущей версии.
    /// </summary>
    public interface IDeviceVersion
    {
        List<string> Versions { get; }
        Type[] Forms { get; }
    }
}

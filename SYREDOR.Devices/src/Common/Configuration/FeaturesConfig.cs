using System.Configuration;

namespace Unicon.Common.Configuration
{
    /// <summary>
    /// Включаемые возможности; ключ в appSettings файла .config программы совпадает с именем.
    /// </summary>
    public enum FeaturesConfig
    {
        UseRtuConnectionService,
        EnableExtendedLoggingMode
    }

    public static class FeaturesConfigHelpers
    {
        /// <summary>
        /// Возможность включена, если в appSettings для нее записано true; по умолчанию выключена
        /// </summary>
        public static bool IsEnabled(FeaturesConfig feature)
        {
            return bool.TryParse(ConfigurationManager.AppSettings[feature.ToString()], out bool enabled) && enabled;
        }
    }
}

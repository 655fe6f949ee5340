using System.Globalization;

namespace SYREDOR.Forms.MeasuringClasses
{
    /// <summary>
    /// Перевод кодов измерений устройства в значения.
    /// </summary>
    public static class ValuesConverterCommon
    {
        public static class Analog
        {
            /// <summary>
            /// Ток: код value - доля полной шкалы koef (0x10000 - вся шкала), в амперах
            /// </summary>
            public static string GetI(ushort value, double koef)
            {
                return (value * koef / 65536).ToString("F2", CultureInfo.InvariantCulture) + " А";
            }
        }
    }
}

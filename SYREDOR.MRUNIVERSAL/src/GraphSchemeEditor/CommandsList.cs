using System.Collections.Generic;
using System.Linq;
using SYREDOR.MRUNIVERSAL;

namespace SYREDOR.NShape.WinFormsUI
{
    /// <summary>
    /// Списки сигналов входов графического редактора. Строятся заново при каждом чтении,
    /// так что следуют подключенному устройству (Strings.InitDeviceInfo).
    /// </summary>
    public static class CommandsList
    {
        /// <summary>
        /// Базы сигналов: номер в списке - двухбитное поле базы в ElementsGE (0..3)
        /// </summary>
        public static List<string> Bases =>
            new List<string> { "Битовых величин", "Неисправностей", "Параметров", "Входных GOOSE" };

        /// <summary>
        /// Сигналы реле: "НЕТ", дискретные входы, ВЛС
        /// </summary>
        public static List<string> RelaysSignals => new List<string>(Strings.DefaultRelaySignals);

        public static List<string> Faults => Numbered("Неисправность ", 16);

        public static List<string> Parameters => Numbered("Параметр ", 16);

        public static List<string> Gooses => Numbered("GOOSE ", 64);

        public static List<string> AnalogSignals =>
            new List<string> { "НЕТ", "Ia", "Ib", "Ic", "In", "Ua", "Ub", "Uc", "Un", "F" };

        /// <summary>
        /// "НЕТ", затем prefix + 1..count
        /// </summary>
        private static List<string> Numbered(string prefix, int count)
        {
            return new[] { "НЕТ" }.Concat(Enumerable.Range(1, count).Select(i => prefix + i)).ToList();
        }
    }
}

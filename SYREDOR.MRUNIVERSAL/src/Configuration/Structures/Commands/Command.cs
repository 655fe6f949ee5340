using System;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Commands
{
    /// <summary>
    /// Команда (1 слово)
    /// </summary>
    public class Command : StructBase
    {
        [Layout(0)] private ushort _value;

        /// <summary>
        /// Значение команды
        /// </summary>
        [XmlElement(ElementName = "Значение")]
        [BindingProperty(0)]
        public ushort Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
    }

    /// <summary>
    /// Все команды (32 слова): 32 × Command
    /// </summary>
    public class AllComands : StructBase
    {
        /// <summary>
        /// Число команд
        /// </summary>
        public const int COUNT = 32;

        [Layout(0, Count = COUNT)] private Command[] _commands;

        /// <summary>
        /// Команды по порядку. Запись копирует элементы в имеющийся массив (число элементов не
        /// меняется).
        /// </summary>
        [XmlElement(ElementName = "Команда")]
        public Command[] Commands
        {
            get { return this._commands; }
            set
            {
                if (value == null) return;
                for (int i = 0; i < Math.Min(value.Length, this._commands.Length); i++)
                {
                    if (value[i] != null) this._commands[i] = value[i];
                }
            }
        }
    }
}

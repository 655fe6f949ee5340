/*
 * Packs six F-button command choices into two 16-bit words. Each word holds three buttons in
 * five-bit fields at bits 0–4, 5–9 and 10–14, so bit 15 is not used by these properties. Every
 * property converts between its field and an entry of Strings.ListCommands through Validator,
 * naming the bit positions of that field. Layout fixes the order of the two words, and
 * BindingProperty fixes the order of the six buttons.
 */
using System.Xml.Serialization;
using SYREDOR.Forms.ValidatingClasses;
using SYREDOR.MRUNIVERSAL.Properties;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures
{
    public class ButtonsGEStruct:StructBase
    {
        [Layout(0)] private ushort _buttons1;
        [Layout(1)] private ushort _buttons2;

        [XmlElement(ElementName = "F-кнопка_1")]
        [BindingProperty(0)]
        public string Button1
        {
            get { return Validator.Get(_buttons1, Strings.ListCommands, 0, 1, 2, 3, 4); }
            // The setter passes the current word in and stores the word that comes back, so all
            // three buttons of a word go through the same ushort and setting one rewrites the
            // shared word.
            set { _buttons1 = Validator.Set(value, Strings.ListCommands, _buttons1, 0, 1, 2, 3, 4); }
        }

        [XmlElement(ElementName = "F-кнопка_2")]
        [BindingProperty(1)]
        public string Button2
        {
            get { return Validator.Get(_buttons1, Strings.ListCommands, 5, 6, 7, 8, 9); }
            set { _buttons1 = Validator.Set(value, Strings.ListCommands, _buttons1, 5, 6, 7, 8, 9); }
        }

        [XmlElement(ElementName = "F-кнопка_3")]
        [BindingProperty(2)]
        public string Button3
        {
            get { return Validator.Get(_buttons1, Strings.ListCommands, 10, 11, 12, 13, 14); }
            set { _buttons1 = Validator.Set(value, Strings.ListCommands, _buttons1, 10, 11, 12, 13, 14); }
        }

        [XmlElement(ElementName = "F-кнопка_4")]
        [BindingProperty(3)]
        public string Button4
        {
            get { return Validator.Get(_buttons2, Strings.ListCommands, 0, 1, 2, 3, 4); }
            set { _buttons2 = Validator.Set(value, Strings.ListCommands, _buttons2, 0, 1, 2, 3, 4); }
        }

        [XmlElement(ElementName = "F-кнопка_5")]
        [BindingProperty(4)]
        public string Button5
        {
            get { return Validator.Get(_buttons2, Strings.ListCommands, 5, 6, 7, 8, 9); }
            set { _buttons2 = Validator.Set(value, Strings.ListCommands, _buttons2, 5, 6, 7, 8, 9); }
        }

        [XmlElement(ElementName = "F-кнопка_6")]
        [BindingProperty(5)]
        public string Button6
        {
            get { return Validator.Get(_buttons2, Strings.ListCommands, 10, 11, 12, 13, 14); }
            set { _buttons2 = Validator.Set(value, Strings.ListCommands, _buttons2, 10, 11, 12, 13, 14); }
        }
    }
}

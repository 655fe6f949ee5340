using System;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Текстовое поле для числового (ushort, int, double) или строкового свойства: число в
    /// диапазоне [min, max], десятичная точка или запятая.
    /// </summary>
    public class ControlInfoText : IControlInfo
    {
        private readonly Control _textControl;
        private readonly double _min;
        private readonly double _max;

        /// <summary>
        /// textControl - поле ввода (TextBox, MaskedTextBox); min, max - допустимый диапазон
        /// </summary>
        public ControlInfoText(Control textControl, double min, double max)
        {
            this._textControl = textControl;
            this._min = min;
            this._max = max;
        }

        /// <summary>
        /// Элементы, помечаемые при неверном вводе
        /// </summary>
        public Control[] Controls => new[] { this._textControl };

        /// <summary>
        /// Число из текста в типе свойства (целые округляются) или сам текст для строки
        /// </summary>
        public object GetValue(Type propertyType)
        {
            return StructReflection.FromText(this._textControl.Text, propertyType);
        }

        /// <summary>
        /// Показывает значение (числа - с точкой)
        /// </summary>
        public void SetValue(object value)
        {
            this._textControl.Text = StructReflection.ToText(value);
        }

        /// <summary>
        /// Неверно, если текст не число или число вне диапазона
        /// </summary>
        public bool Check(out string error)
        {
            return StructReflection.CheckRange(this._textControl.Text, this._min, this._max, out error);
        }
    }
}

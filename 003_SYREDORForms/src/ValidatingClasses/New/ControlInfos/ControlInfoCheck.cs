using System;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Флажок для логического свойства.
    /// </summary>
    public class ControlInfoCheck : IControlInfo
    {
        private readonly CheckBox _box;

        /// <summary>
        /// box - флажок свойства
        /// </summary>
        public ControlInfoCheck(CheckBox box)
        {
            this._box = box;
        }

        /// <summary>
        /// Элементы, помечаемые при неверном вводе
        /// </summary>
        public Control[] Controls => new Control[] { this._box };

        /// <summary>
        /// Состояние флажка
        /// </summary>
        public object GetValue(Type propertyType)
        {
            return this._box.Checked;
        }

        /// <summary>
        /// Ставит флажок, если value - true
        /// </summary>
        public void SetValue(object value)
        {
            this._box.Checked = value is bool isChecked && isChecked;
        }

        /// <summary>
        /// Флажок всегда верен
        /// </summary>
        public bool Check(out string error)
        {
            error = string.Empty;
            return true;
        }
    }
}

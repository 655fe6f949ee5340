using System;
using System.Windows.Forms;

namespace SYREDOR.Forms.ValidatingClasses.New.ControlInfos
{
    /// <summary>
    /// Элемент формы (или группа элементов), показывающий одно свойство структуры.
    /// </summary>
    public interface IControlInfo
    {
        /// <summary>
        /// Элементы, помечаемые при неверном вводе
        /// </summary>
        Control[] Controls { get; }

        /// <summary>
        /// Введенное значение, приведенное к типу свойства propertyType
        /// </summary>
        object GetValue(Type propertyType);

        /// <summary>
        /// Показывает значение свойства
        /// </summary>
        void SetValue(object value);

        /// <summary>
        /// Верен ли ввод; error - текст ошибки для пользователя
        /// </summary>
        bool Check(out string error);
    }
}

using SYREDOR.Devices.Structures;

namespace SYREDOR.Forms.ValidatingClasses.New
{
    /// <summary>
    /// Проверка и перенос структуры памяти устройства между структурой и элементами формы.
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// Структура со значениями, введенными на форме
        /// </summary>
        StructBase GetStruct();

        /// <summary>
        /// Показывает структуру на форме
        /// </summary>
        void SetStruct(StructBase value);

        /// <summary>
        /// Проверяет введенные значения и помечает неверные элементы. isWrite - проверка перед
        /// записью в устройство (message - текст ошибок для пользователя); при false только
        /// помечаются неверные элементы, message пуст.
        /// </summary>
        bool Check(out string message, bool isWrite);
    }

    /// <summary>
    /// Проверка и перенос структуры типа T между структурой и элементами формы.
    /// </summary>
    public interface IValidator<T> : IValidator where T : StructBase
    {
        /// <summary>
        /// Новая структура со значениями, введенными на форме
        /// </summary>
        T Get();

        /// <summary>
        /// Показывает структуру на форме
        /// </summary>
        void Set(T value);
    }
}

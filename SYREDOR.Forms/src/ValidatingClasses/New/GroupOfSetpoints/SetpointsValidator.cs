using System.Reflection;
using SYREDOR.Devices.Structures;

namespace SYREDOR.Forms.ValidatingClasses.New.GroupOfSetpoints
{
    /// <summary>
    /// Структура TAll, первое поле [Layout] которой - массив групп T (группы уставок, блоки
    /// GOOSE). На форме показывается одна группа, выбранная селектором; остальные хранятся здесь.
    /// </summary>
    public class SetpointsValidator<TAll, T> : IValidator<TAll> where TAll : StructBase, new() where T : StructBase, new()
    {
        private readonly ComboboxSelector _selector;
        private readonly IValidator<T> _groupValidator;
        private readonly FieldInfo _groupsField;
        private TAll _value = new TAll();

        /// <summary>
        /// selector - выбор группы; groupValidator - показывает одну группу
        /// </summary>
        public SetpointsValidator(ComboboxSelector selector, IValidator<T> groupValidator)
        {
            this._selector = selector;
            this._groupValidator = groupValidator;
            this._groupsField = StructReflection.GetArrayField(typeof(TAll), typeof(T));
            this._selector.SelectedChanged += this.OnSelectedChanged;
        }

        private T[] Groups => (T[])this._groupsField.GetValue(this._value);

        /// <summary>
        /// Забирает показанную группу и возвращает копию всех групп
        /// </summary>
        public TAll Get()
        {
            this.TakeShownGroup(this._selector.SelectedIndex);
            return StructReflection.Copy(this._value);
        }

        /// <summary>
        /// Запоминает копию структуры и показывает выбранную группу
        /// </summary>
        public void Set(TAll value)
        {
            this._value = StructReflection.Copy(value);
            this.ShowGroup(this._selector.SelectedIndex);
        }

        /// <summary>
        /// Все группы (как Get)
        /// </summary>
        public StructBase GetStruct()
        {
            return this.Get();
        }

        /// <summary>
        /// Показывает структуру (как Set)
        /// </summary>
        public void SetStruct(StructBase value)
        {
            this.Set((TAll)value);
        }

        /// <summary>
        /// Проверяет показанную группу
        /// </summary>
        public bool Check(out string message, bool isWrite)
        {
            return this._groupValidator.Check(out message, isWrite);
        }

        /// <summary>
        /// Копирует группу from в группу to (с учетом введенного в показанной группе) и заново
        /// показывает выбранную группу
        /// </summary>
        public void CopyGroup(int from, int to)
        {
            int selected = this._selector.SelectedIndex;
            this.TakeShownGroup(selected);
            T[] groups = this.Groups;
            if (from < 0 || from >= groups.Length || to < 0 || to >= groups.Length) return;
            groups[to] = StructReflection.Copy(groups[from]);
            this.ShowGroup(selected);
        }

        private void OnSelectedChanged(int oldIndex, int newIndex)
        {
            this.TakeShownGroup(oldIndex);
            this.ShowGroup(newIndex);
        }

        private void TakeShownGroup(int index)
        {
            T[] groups = this.Groups;
            if (index >= 0 && index < groups.Length)
            {
                groups[index] = this._groupValidator.Get();
            }
        }

        private void ShowGroup(int index)
        {
            T[] groups = this.Groups;
            if (index >= 0 && index < groups.Length)
            {
                this._groupValidator.Set(groups[index]);
            }
        }
    }
}

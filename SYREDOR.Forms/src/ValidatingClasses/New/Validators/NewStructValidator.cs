using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SYREDOR.Devices.Structures;
using SYREDOR.Forms.ValidatingClasses.New.ControlInfos;

namespace SYREDOR.Forms.ValidatingClasses.New.Validators
{
    /// <summary>
    /// Структура T на элементах формы: controls[i] показывает свойство T с [BindingProperty(i)].
    /// Слова, которые не показывает ни один элемент, сохраняют значения из Set.
    /// </summary>
    public class NewStructValidator<T> : IValidator<T> where T : StructBase, new()
    {
        private readonly ToolTip _toolTip;
        private readonly IControlInfo[] _controls;
        private readonly PropertyInfo[] _properties;
        /// <summary>
        /// Исходные цвет и подсказка помеченных элементов
        /// </summary>
        private readonly Dictionary<Control, (Color BackColor, string ToolTip)> _marked = new Dictionary<Control, (Color, string)>();
        private T _value = new T();

        /// <summary>
        /// toolTip - подсказка с ошибкой у неверного элемента; controls[i] - элемент свойства
        /// с [BindingProperty(i)] (null - свойство не показывается)
        /// </summary>
        public NewStructValidator(ToolTip toolTip, params IControlInfo[] controls)
        {
            this._toolTip = toolTip;
            this._controls = controls;
            Dictionary<int, PropertyInfo> properties = StructReflection.GetBindingProperties(typeof(T));
            this._properties = new PropertyInfo[controls.Length];
            for (int i = 0; i < controls.Length; i++)
            {
                if (!properties.TryGetValue(i, out this._properties[i]))
                {
                    throw new ArgumentException(string.Format("У структуры {0} нет свойства [BindingProperty({1})]", typeof(T).Name, i));
                }
            }
        }

        /// <summary>
        /// Новая структура: слова из Set, показываемые свойства - из элементов. Свойство с
        /// неверным вводом не меняется.
        /// </summary>
        public T Get()
        {
            T result = StructReflection.Copy(this._value);
            for (int i = 0; i < this._controls.Length; i++)
            {
                if (this._controls[i] != null && this._controls[i].Check(out _))
                {
                    this._properties[i].SetValue(result, this._controls[i].GetValue(this._properties[i].PropertyType));
                }
            }
            return result;
        }

        /// <summary>
        /// Запоминает структуру и показывает ее свойства; пометки ошибок снимаются
        /// </summary>
        public void Set(T value)
        {
            this._value = value ?? new T();
            for (int i = 0; i < this._controls.Length; i++)
            {
                if (this._controls[i] == null) continue;
                this._controls[i].SetValue(this._properties[i].GetValue(this._value));
                this.Unmark(this._controls[i]);
            }
        }

        /// <summary>
        /// Новая структура со значениями элементов (как Get)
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
            this.Set((T)value);
        }

        /// <summary>
        /// Проверяет все элементы: неверные красятся красным, ошибка - в подсказке; верные
        /// получают прежний вид. message (при isWrite) - "Неверные уставки: ..." со списком ошибок.
        /// </summary>
        public bool Check(out string message, bool isWrite)
        {
            var errors = new List<string>();
            for (int i = 0; i < this._controls.Length; i++)
            {
                if (this._controls[i] == null) continue;
                if (this._controls[i].Check(out string error))
                {
                    this.Unmark(this._controls[i]);
                }
                else
                {
                    this.Mark(this._controls[i], error);
                    errors.Add(StructReflection.GetCaption(this._properties[i]) + ": " + error);
                }
            }
            message = isWrite && errors.Count > 0 ? "Неверные уставки: " + string.Join("; ", errors) : string.Empty;
            return errors.Count == 0;
        }

        private void Mark(IControlInfo info, string error)
        {
            foreach (Control control in info.Controls)
            {
                if (!this._marked.ContainsKey(control))
                {
                    this._marked[control] = (control.BackColor, this._toolTip?.GetToolTip(control));
                }
                control.BackColor = Color.Red;
                this._toolTip?.SetToolTip(control, error);
            }
        }

        private void Unmark(IControlInfo info)
        {
            foreach (Control control in info.Controls)
            {
                if (!this._marked.TryGetValue(control, out var original)) continue;
                control.BackColor = original.BackColor;
                this._toolTip?.SetToolTip(control, original.ToolTip);
                this._marked.Remove(control);
            }
        }
    }
}

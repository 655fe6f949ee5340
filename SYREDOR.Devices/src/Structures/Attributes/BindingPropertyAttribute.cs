using System;

namespace SYREDOR.Devices.Structures.Attributes
{
    /// <summary>
    /// Свойство структуры, показываемое элементом формы с этим порядковым номером.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BindingPropertyAttribute : Attribute
    {
        public BindingPropertyAttribute(int index)
        {
            this.Index = index;
        }

        public int Index { get; private set; }
    }
}

using System;

namespace SYREDOR.Devices.Structures.Attributes
{
    /// <summary>
    /// Место поля в структуре памяти устройства: порядковый номер и число элементов массива.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LayoutAttribute : Attribute
    {
        public LayoutAttribute(int index)
        {
            this.Index = index;
        }

        public int Index { get; private set; }

        /// <summary>
        /// Число элементов поля-массива
        /// </summary>
        public int Count { get; set; } = 1;
    }
}

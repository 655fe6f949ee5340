using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYREDOR.Devices;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.Forms.BinFileGraphics
{
    /// <summary>
    /// Файл графики (bin): число схем, затем число фигур каждой схемы
    /// </summary>
    public class BinFileStruct : StructBase
    {
        /// <summary>
        /// Наибольшее число схем в файле
        /// </summary>
        public const int MAX_DIAGRAMS = 16;

        [Layout(0)] private ushort _diagramsCount;
        [Layout(1, Count = MAX_DIAGRAMS)] private ushort[] _shapesCount;

        /// <summary>
        /// Схемы файла, по одной записи на схему: число ее фигур
        /// </summary>
        public List<ushort> IDM => this._shapesCount.Take(Math.Min((int)this._diagramsCount, MAX_DIAGRAMS)).ToList();

        /// <summary>
        /// Записывает в файл одну схему с фигурами shapes (null - схема без фигур)
        /// </summary>
        public void GetValues(Device device, IEnumerable shapes)
        {
            int count = shapes?.Cast<object>().Count() ?? 0;
            this._diagramsCount = 1;
            this._shapesCount[0] = (ushort)Math.Min(count, ushort.MaxValue);
        }
    }
}

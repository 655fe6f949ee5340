/*
 * Tree node for a universal device with a fixed name and no children; it can be deleted and is not
 * forced to show.
 */
using System;
using System.Drawing;
using SYREDOR.Interfaces;

namespace SYREDOR.Devices
{
    /// <summary>
    /// Универсальное устройство: узел без версии, добавляемый кнопкой панели.
    /// </summary>
    public class UniversalDevice : Device, INodeView
    {
        public Type ClassType => typeof(UniversalDevice);

        public INodeView[] ChildNodes => new INodeView[0];

        public bool Deletable => true;

        public bool ForceShow => false;

        /// <summary>
        /// Each read creates a new, blank 16 by 16 bitmap.
        /// </summary>
        public Image NodeImage => new Bitmap(16, 16);

        public string NodeName => "Универсальное устройство";
    }
}

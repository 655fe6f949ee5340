using System;
using System.Drawing;

namespace SYREDOR.Interfaces
{
    /// <summary>
    /// Узел дерева проекта: устройство или его форма.
    /// </summary>
    public interface INodeView
    {
        Type ClassType { get; }
        INodeView[] ChildNodes { get; }
        bool Deletable { get; }
        bool ForceShow { get; }
        Image NodeImage { get; }
        string NodeName { get; }
    }
}

/*
 * Builds the project tree's nodes and tells node kinds apart by their Tag: a device node carries
 * the device instance, and a form node carries the form's Type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Interfaces;

namespace SYREDOR.Framework.BusinessLogic
{
    /// <summary>
    /// Создание узлов дерева: проект, устройство (Tag - устройство), форма (Tag - тип формы).
    /// </summary>
    public static class NodeManager
    {
        public static TreeNode CreateProjectNode()
        {
            return new TreeNode("Проект");
        }

        public static TreeNode CreateDeviceNode(Device device)
        {
            // A device that does not implement INodeView shows its type name instead.
            return new TreeNode((device as INodeView)?.NodeName ?? device.GetType().Name) { Tag = device };
        }

        public static List<TreeNode> CreateFormNodes(Type[] types)
        {
            var nodes = new List<TreeNode>();
            foreach (Type type in types)
            {
                // A throwaway form is built with its parameterless constructor only to read
                // NodeName, then disposed; FormManager later builds the real form with the device
                // constructor, so a form type needs both constructors.
                using (var form = (Form)Activator.CreateInstance(type))
                {
                    nodes.Add(new TreeNode(((INodeView)form).NodeName) { Tag = type });
                }
            }
            return nodes;
        }

        public static bool IsDeviceNode(TreeNode node)
        {
            return node?.Tag is Device;
        }

        /// <summary>
        /// Узел показывает данное представление: оно само или его тип
        /// </summary>
        public static bool IsNodesEqual(INodeView view, TreeNode node)
        {
            // Matches a device node when Tag is the same instance, or a form node when Tag equals
            // the view's ClassType.
            return node.Tag == view || node.Tag as Type == view.ClassType;
        }
    }
}

/*
 * Presents the older file-sharing form as a view for K_RZA devices and as a tree node with no
 * children, a fixed image and a fixed caption.
 */
using SYREDOR.Forms.FileSharing;
using SYREDOR.Framework.Properties;
using SYREDOR.Interfaces;

using System.Drawing;

namespace  SYREDOR.MR5
{
    public class FileSharingForm : FileSharingOld, IFormView, INodeView
    {
        public FileSharingForm() : base()
        {
        }

        public FileSharingForm(K_RZA device) : base(device)
        {
        }

        public System.Type FormDevice => typeof(K_RZA);
        public bool Multishow { get; private set; }

        /// <summary>
        /// A new empty array is built on each call, so this node never has children.
        /// </summary>
        public INodeView[] ChildNodes => new INodeView[0];

        public System.Type ClassType => typeof(FileSharingForm);
        /// <summary>
        /// These fixed false values keep the node from being deleted or forced into view.
        /// </summary>
        public bool Deletable => false;
        public bool ForceShow => false;
        

        public Image NodeImage => Resources.filecervice;

        public string NodeName => "Работа с файлами";

    }
}

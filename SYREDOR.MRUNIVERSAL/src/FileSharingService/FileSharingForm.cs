/*
 * Adapts the shared FileSharing form to the K_RZA_Universal device and describes it as a leaf node
 * in the views. The node properties return fixed values: a name, an icon, no children, not
 * deletable and not forced to show. Only Multishow is stored. The device-taking constructor hands
 * the device to the base form, and the other constructor calls the base default constructor.
 */
using System;
using System.Drawing;
using SYREDOR.Devices;
using SYREDOR.Forms.FileSharing;
using SYREDOR.Framework;
using SYREDOR.Framework.Properties;
using SYREDOR.Interfaces;
using SYREDOR.MRUNIVERSAL.Properties;

namespace SYREDOR.MRUNIVERSAL.FileSharingService
{
    public class FileSharingForm:FileSharing, IFormView, INodeView
    {
        public FileSharingForm()
        {
        }

        public FileSharingForm(K_RZA_Universal device)
            :base(device)
        {
        }

        public Type FormDevice
        {
            get { return typeof (K_RZA_Universal); }
        }

        public bool Multishow { get; set; }
        public INodeView[] ChildNodes
        {
            get { return new INodeView[0]; }
        }

        public Type ClassType
        {
            get { return typeof (FileSharingForm); }
        }

        public bool Deletable
        {
            get { return false; }
        }

        public bool ForceShow
        {
            get { return false; }
        }

        public Image NodeImage
        {
            get { return SYREDOR.Framework.Properties.Resources.filecervice; }
        }

        public string NodeName
        {
            get { return "Работа с файлами"; }
        }
    }
}

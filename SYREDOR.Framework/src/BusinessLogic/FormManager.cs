/*
 * Tracks open device forms as device and form pairs, so that a node's form opens once per device
 * unless the form allows several copies, and so that all forms of one device can be closed
 * together. Open adds a pair, and that form's FormClosed handler removes it, so the list holds
 * only forms that are still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Interfaces;

namespace SYREDOR.Framework.BusinessLogic
{
    /// <summary>
    /// Открытые формы устройств.
    /// </summary>
    public static class FormManager
    {
        private static readonly List<KeyValuePair<Device, Form>> _forms = new List<KeyValuePair<Device, Form>>();

        /// <summary>
        /// Открывает форму узла для его устройства; уже открытая форма без Multishow
        /// выводится на передний план
        /// </summary>
        public static void Open(TreeNode formNode)
        {
            Device device = TreeManager.FindDevice(formNode);
            var formType = (Type)formNode.Tag;
            // When no pair matches, FirstOrDefault returns a default pair whose Value is null, so
            // a new form is created; a match whose Multishow is true also gets a new copy.
            Form opened = _forms.FirstOrDefault(p => p.Key == device && p.Value.GetType() == formType).Value;
            if (opened != null && !((IFormView)opened).Multishow)
            {
                opened.Activate();
                return;
            }
            // The form type must have a constructor that takes the device.
            var form = (Form)Activator.CreateInstance(formType, device);
            var pair = new KeyValuePair<Device, Form>(device, form);
            _forms.Add(pair);
            // Removing the pair on close keeps later Open calls from finding a closed form.
            form.FormClosed += (sender, args) => _forms.Remove(pair);
            form.Show(MainWindow.Instance);
        }

        /// <summary>
        /// Закрывает все формы устройства
        /// </summary>
        public static void Close(Device device)
        {
            MainWindow.InvokeAction(() =>
            {
                // ToList copies the matches first, because each Close raises FormClosed, which
                // removes its pair from _forms while the loop is still running.
                foreach (var pair in _forms.Where(p => p.Key == device).ToList())
                {
                    pair.Value.Close();
                }
            });
        }
    }
}

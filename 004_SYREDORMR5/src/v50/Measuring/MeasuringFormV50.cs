using System.Windows.Forms;
using Unicon.Common;
using SYREDOR.Interfaces;
using Unicon.Common.OscJournal;

namespace SYREDOR.MR5.v50.Measuring
{
    public partial class MeasuringFormV50 : Form, IFormView, INodeView
    {
        /// <summary>
        /// Group text depends on firmware version, so the version string is converted before
        /// selecting which group to display.
        /// </summary>
        private void GroupReadOk() => this._setpointLabel.Text = _device.Groups50.Value.GetGroup(Unicon.Common.Connection.Common.VersionConverter(_device.DeviceVersion));
        /// <summary>
        /// Shown when the group read fails; the Russian text means "not determined".
        /// </summary>
        private void InitializationFail() => this._setpointLabel.Text = "не определена";
    }
}

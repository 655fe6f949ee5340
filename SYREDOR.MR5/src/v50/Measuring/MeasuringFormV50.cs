/*
 * Shows which setpoint group the device is using and keeps that label current. Loading the form
 * starts the first read of the device's group structure. Each success or failure writes the label
 * and restarts the timer, and each tick stops the timer and starts the next read, so only one read
 * is pending at a time. The constructor subscribes the handlers, and they are removed when the
 * form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYREDOR.Forms;
using Unicon.Common;
using SYREDOR.Interfaces;

namespace SYREDOR.MR5.v50.Measuring
{
    public partial class MeasuringFormV50 : Form, IFormView, INodeView
    {
        private readonly K_RZA _device;

        public MeasuringFormV50()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Форма измерений устройства: группа уставок читается при открытии и затем по таймеру
        /// после каждого ответа
        /// </summary>
        public MeasuringFormV50(K_RZA device) : this()
        {
            this._device = device;
            // The timer is restarted only from these callbacks, so the polling interval is counted
            // from each reply rather than from each request.
            Devices.Handler readOk = HandlerHelper.CreateReadArrayHandler(this, () => { this.GroupReadOk(); this._readTimer.Start(); });
            Devices.Handler readFail = HandlerHelper.CreateHandler(this, () => { this.InitializationFail(); this._readTimer.Start(); });
            this._device.Groups50.AllReadOk += readOk;
            this._device.Groups50.ReadFail += readFail;
            // Unsubscribing on close keeps the device's events from calling into a closed form.
            this.FormClosed += (sender, args) =>
            {
                this._device.Groups50.AllReadOk -= readOk;
                this._device.Groups50.ReadFail -= readFail;
            };
        }

        private void MeasuringFormV50_Load(object sender, EventArgs e)
        {
            // The null check covers the parameterless constructor, which leaves no device
            // attached.
            this._device?.Groups50.LoadStruct();
        }

        private void _readTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps further ticks from starting overlapping reads while a reply is
            // outstanding.
            this._readTimer.Stop();
            this._device.Groups50.LoadStruct();
        }

        private void GroupReadOk() => this._setpointLabel.Text = _device.Groups50.Value.GetGroup(Unicon.Common.Connection.Common.VersionConverter(_device.DeviceVersion));
        private void InitializationFail() => this._setpointLabel.Text = "не определена";

        #region [IFormView, INodeView]
        public Type FormDevice => typeof(K_RZA);

        public bool Multishow => false;

        public Type ClassType => typeof(MeasuringFormV50);

        public INodeView[] ChildNodes => new INodeView[0];

        public bool Deletable => false;

        public bool ForceShow => false;

        public Image NodeImage => Properties.Resources.measuring.ToBitmap();

        public string NodeName => "Измерения";
        #endregion [IFormView, INodeView]
    }
}

using System;
using System.Windows.Forms;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    /// <summary>
    /// Характеристики зон сопротивления: таблица R, X, Z, угол по уставкам зон формы и расчет
    /// длины линии по удельному сопротивлению
    /// </summary>
    public partial class ResistanceDefTabCtr : UserControl
    {
        public ResistanceDefTabCtr()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Нажата "Сохранить": удельное реактивное сопротивление линии, Ом/км
        /// </summary>
        public event Action<double> OnSaveRio;

        /// <summary>
        /// Поля уставок зон (R1, X1, ..., R5, X5), показанные сейчас на форме
        /// </summary>
        public Func<TextBox[]> Zones { get; set; }

        /// <summary>
        /// Длина линии, км
        /// </summary>
        public double LineLength
        {
            set { this._lineLengthLabel.Text = string.Format("Длина линии: {0:F2} км", value); }
        }

        /// <summary>
        /// Таблица зон по текущим уставкам
        /// </summary>
        public void RefreshResistInfoTable()
        {
            this._infoGrid.Rows.Clear();
            TextBox[] zones = this.Zones?.Invoke() ?? new TextBox[0];
            for (int i = 0; i + 1 < zones.Length; i += 2)
            {
                double r = Parse(zones[i].Text);
                double x = Parse(zones[i + 1].Text);
                this._infoGrid.Rows.Add(i / 2 + 1, r.ToPoint(), x.ToPoint(), Math.Round(Math.Sqrt(r * r + x * x), 4).ToPoint(), string.Empty);
            }
        }

        /// <summary>
        /// Удельное сопротивление во вторичных величинах переводится в первичные
        /// </summary>
        public void GetPrimaryValue(double factor)
        {
            this._rioTextBox.Text = Math.Round(Parse(this._rioTextBox.Text) * factor, 4).ToPoint();
        }

        public void GetSecondValue(double factor)
        {
            this._rioTextBox.Text = Math.Round(Parse(this._rioTextBox.Text) * factor, 4).ToPoint();
        }

        /// <summary>
        /// Угол характеристики каждой зоны, градусы
        /// </summary>
        public void Corner()
        {
            foreach (DataGridViewRow row in this._infoGrid.Rows)
            {
                double angle = Math.Atan2(Parse((string)row.Cells[2].Value), Parse((string)row.Cells[1].Value)) * 180 / Math.PI;
                row.Cells[4].Value = Math.Round(angle, 2).ToPoint();
            }
        }

        private void _saveRioButton_Click(object sender, EventArgs e)
        {
            this.OnSaveRio?.Invoke(Parse(this._rioTextBox.Text));
        }

        private static double Parse(string text)
        {
            double.TryParse(text.ToPoint(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value);
            return value;
        }
    }


    public static class StringExtension
    {
        public static string ToPoint(this string s)
        {
            return s.Replace(",", ".");
        }

        public static string ToPoint(this double d)
        {
            return d.ToString().ToPoint();
        }
    }
}

using System;
using System.Windows.Forms;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    public partial class ResistanceDefTabCtr : UserControl
    {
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

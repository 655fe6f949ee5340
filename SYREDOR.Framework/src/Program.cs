/*
 * Starts the Windows Forms application with visual styles on and runs MainWindow as the main form
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace SYREDOR.Framework
{
    static class Program
    {
        /// <summary>
        /// Точка входа: главное окно программы.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}

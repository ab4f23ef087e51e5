using System;
using System.Windows.Forms;

namespace Torvoza.Wms
{
    internal static class Program
    {
        /// <summary>
        /// Opens the QC personnel settings screen.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new QcUserForm());
        }
    }
}

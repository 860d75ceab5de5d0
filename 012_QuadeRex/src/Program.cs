/*
 * Turns on visual styles and GDI text rendering as the default, then runs frmTaxPayerIndex as the
 * main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace QuadeRex
{
    static class Program
    {
        /// <summary>
        /// Starts the taxpayer master editor.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmTaxPayerIndex());
        }
    }
}

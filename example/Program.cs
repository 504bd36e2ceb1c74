/*
 * Runs the example form on a single-threaded apartment thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace SYRAVIO.Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmExample());
        }
    }
}

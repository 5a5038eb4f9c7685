/*
 * Starts the Windows Forms application with visual styles and runs a ScriptEditor window as main
 * form.
 */
using System;
using System.Windows.Forms;

namespace QuadeTro
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ScriptEditor());
        }
    }
}

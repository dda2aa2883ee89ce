/*
 * Launches the main form, passing it the path of 7za.exe in the application's startup folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BrameTix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form_Principale(Path.Combine(Application.StartupPath, "7za.exe")));
        }
    }
}

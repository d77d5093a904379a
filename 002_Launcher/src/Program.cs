using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// Launches the clock saver from the folder stored under HKLM. On first run it asks for that
    /// folder and writes default settings. Returns 1 when the user cancels the folder prompt and 0
    /// otherwise.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] Args)
        {
            // Filled either from the folder dialog or from the stored ProgramPath value. The
            // executable name is appended to it afterwards.
            string Path = "";
            RegistryKey CS3DS = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\garlevan\Clock3DSaver\");
            // A missing key counts as a first run. An existing key is expected to hold
            // ProgramPath.
            if (CS3DS == null)
            {
                FolderBrowserDialog InputPath = new FolderBrowserDialog();
                InputPath.Description = "Please select the installation path for ClockSaver:";
                InputPath.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                if (InputPath.ShowDialog() == DialogResult.OK)
                {
                    Path = InputPath.SelectedPath;
                    // Writing under HKLM needs administrative rights.
                    using (RegistryKey RegKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\garlevan\Clock3DSaver\"))
                    {
                        RegKey.SetValue("ProgramPath", Path);
                        RegKey.SetValue("DisplayMode", "512x384");
                        RegKey.SetValue("ClockType", "1");
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                Path = CS3DS.GetValue("ProgramPath").ToString();
            }

            Path = System.IO.Path.Combine(Path, @"ClockSaver.exe");

            // Check if there is an argument to be passed to ClockSaver.exe
            // If there is, pass it on. Otherwise, launch it without arguments
            if (Args.Length > 0)
            {
                // Only the first argument is forwarded; any further arguments are dropped.
                System.Diagnostics.Process.Start(Path, Args[0]);
            }
            else
            {
                System.Diagnostics.Process.Start(Path);
            }

            return 0;
        }
    }
}

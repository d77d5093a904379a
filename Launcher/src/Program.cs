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
            // A missing key, or one without ProgramPath (settings stored by ClockSaver /c alone),
            // counts as a first run.
            if (CS3DS == null || CS3DS.GetValue("ProgramPath") == null)
            {
                FolderBrowserDialog InputPath = new FolderBrowserDialog();
                InputPath.Description = "Please select the installation path for ClockSaver:";
                InputPath.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                if (InputPath.ShowDialog() == DialogResult.OK)
                {
                    Path = InputPath.SelectedPath;
                    // Writing under HKLM needs administrative rights; without them the saver still
                    // starts from the chosen folder, on its built-in defaults.
                    try
                    {
                        using (RegistryKey RegKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\garlevan\Clock3DSaver\"))
                        {
                            RegKey.SetValue("ProgramPath", Path);
                            RegKey.SetValue("DisplayMode", "512x384");
                            RegKey.SetValue("ClockType", "1");
                        }
                    }
                    catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
                    {
                        MessageBox.Show("The settings could not be stored: " + ex.Message, "ClockSaver",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                CS3DS.Close();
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

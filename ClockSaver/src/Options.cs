/*
 * Reads and writes the saver's settings as values under one key in HKEY_LOCAL_MACHINE, and loads
 * the clock skin list from clocks.xml in the program folder. The static properties open the key on
 * each access and close it again, falling back to defaults when the key or value is absent. The
 * constructor ties these together: it reads the skin table, finds the row whose id equals the
 * stored SelectedModel, and resolves that row's zip file against ProgramPath.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ClockSaver
{
	internal class Options
	{
        /// <summary>
        /// Subkey under LocalMachine that all three properties open.
        /// </summary>
        private const string cRegPath = @"SOFTWARE\garlevan\Clock3DSaver\";
        private const string cDMKey = "DisplayMode";
        private const string cPathKey = "ProgramPath";
        private const string cCTKey = "ClockType";

        /// <summary>
        /// DisplayMode returns this when nothing is stored; the other four constants are fixed
        /// resolutions stored as plain strings.
        /// </summary>
        public const string cDMNone = "(Display size)";
        public const string cDM320 = "320x240";
        public const string cDM512 = "512x384";
        public const string cDM640 = "640x480";
        public const string cDM800 = "800x600";

        /// <summary>
        /// Both stay null when clocks.xml cannot be read, because the constructor assigns them only
        /// when CreateDataset returns a set.
        /// </summary>
        public string ZipFile;
        public string ModelName;

        #region getter/setter
        public static string DisplayMode
        {
            get
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cRegPath);
                if (rk == null) return cDMNone;
                object mode = rk.GetValue(cDMKey);
                rk.Close();
                if (mode == null) return cDMNone;
                return mode.ToString();
            }
            set
            {
                // The key is opened writable, and created when it does not exist yet, so the first
                // save also makes the key.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cRegPath,true);
                if (rk == null) rk=Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cRegPath);
                rk.SetValue(cDMKey, value,
                                Microsoft.Win32.RegistryValueKind.String);
                rk.Close();
            }
        }

        public static int SelectedModel
        {
            get
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cRegPath);
                if (rk == null) return 1;
                object type = rk.GetValue(cCTKey);
                rk.Close();
                // The setter stores a DWord; the value is converted through its string form, and
                // int.Parse throws if that is not an integer. Model 1 is the default.
                if (type != null) return int.Parse(type.ToString());
                return 1;
            }
            set
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cRegPath, true);
                if (rk == null) rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cRegPath);
                rk.SetValue(cCTKey, value,
                                Microsoft.Win32.RegistryValueKind.DWord);
                rk.Close();
            }
        }

        public static string ProgramPath
        {
            get
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cRegPath);
                // Without a stored path, the folder of the running executable is used, so
                // clocks.xml and the skin zips are looked for beside it.
                if (rk == null) return Application.StartupPath;
                object path = rk.GetValue(cPathKey);
                rk.Close();
                if (path == null) return Application.StartupPath;
                return path.ToString();
            }
        }
        #endregion getter/setter

        public static DataSet CreateDataset()
        {
            DataSet newDataset = new DataSet("clocksaver");
            DataTable dtSkins;

            // The schema is declared before ReadXml so that id is typed Int32 and the id filter in
            // the constructor compares numbers.
            dtSkins = new DataTable("skins");
            dtSkins.Columns.Add("id",typeof(Int32));
            dtSkins.Columns.Add("title",typeof(string));
            dtSkins.Columns.Add("filename", typeof(string));
            dtSkins.Columns.Add("modelname", typeof(string));
            newDataset.Tables.Add(dtSkins);

            // Any read failure, such as a missing or malformed file, yields null instead of a
            // partly filled set.
            try
            {
                newDataset.ReadXml(Path.Combine(ProgramPath, "clocks.xml"));
            }
            catch {return null;}
            return newDataset;
        }

        public Options()
        {
            DataSet ds= CreateDataset();
            if (ds != null)
            {
                // Rows are selected by id, e.g. SelectedModel 3 gives the filter "id=3"; only the
                // first match is used.
                DataRow[] rows = ds.Tables["skins"].Select(String.Format("id={0}",SelectedModel));

                // These fallback names apply when no skin row has the selected id; unlike a
                // matched row, this zip name is left relative.
                ZipFile = "Golden.zip";
                ModelName = "Clock.mc";

                if (rows != null && rows.Length != 0)
                {
                    ZipFile = Path.Combine(ProgramPath, rows[0]["filename"].ToString());
                    ModelName = rows[0]["modelname"].ToString();
                }
            }
        }
	}
}

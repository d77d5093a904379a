/*
 * Tests the saver through settings stored under one registry key and through reflection on private
 * members. Store, NewDir and Catalogue build the stored settings, scratch folders and a skin
 * catalogue, and Field reads a private field. The tests that build Options, a form or the launcher
 * store ProgramPath (and ClockType where needed) first, because those objects read the key when
 * they are constructed. The registry and display are shared, so the tests run one at a time.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClockSaver;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

// The tests share one registry (MONO_REGISTRY_PATH) and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClockSaverTests
{
    /// <summary>
    /// The folder of the test build; the saver and model tests expect Golden.zip here.
    /// </summary>
    private static readonly string BuildDir = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// CreateSubKey opens the key or creates it, so a value stays until a later test overwrites it.
    /// </summary>
    private static void Store(string name, object value)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\garlevan\Clock3DSaver\"))
            key.SetValue(name, value);
    }

    private static string NewDir()
    {
        // A GUID name keeps each test's files apart; nothing deletes the folder.
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    }

    private static object Field(object target, string name)
    {
        // GetField returns null for a name it doesn't find, so renaming a control makes this throw
        // a NullReferenceException.
        return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>A folder holding a catalogue of the skins First (id 1) and Second (id 2).</summary>
    private static string Catalogue()
    {
        string dir = NewDir();
        // i + 1 gives the ids, so the second row is id 2, title Second, Second.zip and Second.mc.
        string skins = string.Concat(new[] { "First", "Second" }.Select((name, i) => string.Format(
            "<skins><id>{0}</id><title>{1}</title><filename>{1}.zip</filename><modelname>{1}.mc</modelname></skins>",
            i + 1, name)));
        File.WriteAllText(Path.Combine(dir, "clocks.xml"), "<clocksaver>" + skins + "</clocksaver>");
        return dir;
    }

    [Fact]
    public void LauncherStartsClockSaverFromTheStoredPathWithTheFirstArgument()
    {
        string dir = NewDir();
        string saver = Path.Combine(dir, "ClockSaver.exe");
        // The script writes its arguments to a temporary file and then renames it, so the .args
        // file appears only once it is complete.
        File.WriteAllText(saver, "#!/bin/sh\necho \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
        // Process.Start can only run the script once it is executable.
        Process.Start("chmod", "+x " + saver).WaitForExit();
        Store("ProgramPath", dir);

        // Main is private and static in another assembly, so the test reaches it by name.
        MethodInfo main = Type.GetType("Launcher.Program, Launcher").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        // Main should return 0 and pass on only the first of the two arguments, which the check
        // below confirms.
        Assert.Equal(0, main.Invoke(null, new object[] { new[] { "/p", "/x" } }));

        // Polls for up to 100 × 100 ms = 10 s while the child process starts and writes its file.
        for (int i = 0; i < 100 && !File.Exists(saver + ".args"); i++) Thread.Sleep(100);
        Assert.Equal("/p", File.ReadAllText(saver + ".args").Trim());
    }

    [Fact]
    public void OptionsFormStoresTheChosenModeAndSkin()
    {
        string dir = Catalogue();
        Store("ProgramPath", dir);
        // The form opens on skin 1 (First). Choosing index 1 then selects Second.
        Store("ClockType", 1);
        using (OptionsForm form = new OptionsForm())
        {
            form.Show();
            ((ComboBox)Field(form, "cboDisplayMode")).SelectedItem = Options.cDM640;
            ((ComboBox)Field(form, "cboClock")).SelectedIndex = 1;
            ((Button)Field(form, "btnOK")).PerformClick();
        }

        // A new Options reads the values stored by OK. ZipFile joins ProgramPath with the
        // catalogue's filename, but ModelName stays bare.
        Options options = new Options();
        Assert.Equal(Path.Combine(dir, "Second.zip"), options.ZipFile);
        Assert.Equal("Second.mc", options.ModelName);
        Assert.Equal(Options.cDM640, Options.DisplayMode);
    }

    [Fact]
    public void OptionsFallBackWhenTheSkinOrTheCatalogueIsMissing()
    {
        Store("ProgramPath", Catalogue());
        // The catalogue has only ids 1 and 2, so id 9 matches no row.
        Store("ClockType", 9);
        Options noRow = new Options();
        Assert.Equal("Golden.zip", noRow.ZipFile);
        Assert.Equal("Clock.mc", noRow.ModelName);

        // The empty folder has no clocks.xml, so both values are expected to be null.
        Store("ProgramPath", NewDir());
        Options noCatalogue = new Options();
        Assert.Null(noCatalogue.ZipFile);
        Assert.Null(noCatalogue.ModelName);
    }

    /// <summary>
    /// Expected y angles of the three hands, in degrees. For 3:30:20 this gives hour −90 − 15 =
    /// −105, minute −180 − 2 = −182 (t.Minute * 6 is integer arithmetic) and second −120.
    /// </summary>
    private static float[] Hands(DateTime t)
    {
        return new[] { -(t.Hour * 30f) - t.Minute / 2f, -(t.Minute * 6) - t.Second / 10f, -(t.Second * 6f) };
    }

    [Fact]
    public void ScreenSaverLoadsTheGoldenClockSetsItsHandsFromTheTimeAndClosesOnAKey()
    {
        Store("ProgramPath", BuildDir);
        Store("ClockType", 1);
        using (ScreenSaverForm form = new ScreenSaverForm())
        {
            // The expected ids give the mesh order. The three meshes after the first are the hands
            // compared against Hands below.
            ZMesh[] meshes = ((ZModel)Field(form, "pModel")).Meshes.Cast<ZMesh>().ToArray();
            Assert.Equal(new short[] { 6, 1, 2, 3 }, meshes.Select(m => m.ID));
            // A texture id of 0 would mean a mesh got no texture. Two hands share one image, which
            // leaves three distinct ids.
            Assert.DoesNotContain(0u, meshes.Select(m => m.Texture));
            Assert.Equal(meshes[1].Texture, meshes[2].Texture);
            Assert.Equal(3, meshes.Select(m => m.Texture).Distinct().Count());

            // The time is read before and after the tick, and either reading is accepted, in case
            // the second changes during the call.
            DateTime before = DateTime.Now;
            typeof(ScreenSaverForm).GetMethod("timRefresh_Tick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            float[] hands = meshes.Skip(1).Select(m => m.Rot.y).ToArray();
            Assert.True(hands.SequenceEqual(Hands(before)) || hands.SequenceEqual(Hands(DateTime.Now)));

            form.Show();
            // The key handler should close the shown form, and closing a shown modeless form
            // disposes it.
            typeof(ScreenSaverForm).GetMethod("ScreenSaverForm_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, new KeyEventArgs(Keys.A) });
            Assert.True(form.IsDisposed);
        }
    }

    [Fact]
    public void ModelSaveTurnsTextureIdsBackIntoTheLoadedRowIndices()
    {
        string zip = Path.Combine(BuildDir, "Golden.zip");
        DataSet loaded = new DataSet();
        ZipFile skin = new ZipFile(zip);
        // The model description is read from the Clock.mc entry of the archive.
        loaded.ReadXml(skin.GetInputStream(skin.GetEntry("Clock.mc")));
        skin.Close();

        // The control makes a GL context current for the textures.
        using (new glDiv.glDiv())
        {
            ZModel model = new ZModel();
            model.Load(loaded, zip);
            // Each saved Meshes row holds a row index into the saved Textures table, which is
            // turned back into a file name here.
            void AssertSavedTextures()
            {
                DataSet saved = new DataSet();
                model.Save(saved);
                Assert.Equal(new[] { "Face.bmp", "Hands.bmp", "Hands.bmp", "Second.bmp" },
                    saved.Tables["Meshes"].Rows.Cast<DataRow>()
                         .Select(row => saved.Tables["Textures"].Rows[(int)row["Texture"]]["FileName"]));
            }
            AssertSavedTextures();

            // Ids 3, 2, 1 in the order Save writes them: each later id equals an index already
            // written.
            ZTexture[] textures = model.Textures.Values.Cast<ZTexture>().ToArray();
            // With three textures, the first in Values order gets id 3, the second 2 and the third
            // 1. Each mesh's id is rewritten to match, so the same file names are expected.
            foreach (ZMesh mesh in model.Meshes)
                mesh.Texture = (uint)(textures.Length - Array.FindIndex(textures, t => t.OpenGLID == mesh.Texture));
            for (int i = 0; i < textures.Length; i++) textures[i].OpenGLID = (uint)(textures.Length - i);
            AssertSavedTextures();
        }
    }

    [Fact]
    public void ViewScalesFollowTheDefaultsAfterInit()
    {
        ZViewConfigurator.Init();
        // 20 → 16 implies a factor of 0.8 at the defaults. SY is compared to 4 decimal places
        // because its float result isn't exact.
        Assert.Equal(16f, ZViewConfigurator.SXZ(20));
        Assert.Equal(2f, ZViewConfigurator.SY(138), 4);
    }

    [Fact]
    public void LoadObjReadsOneBasedFaceIndices()
    {
        string dir = NewDir();
        // Three vertices, two texture coordinates, two normals and one face. The first corner
        // 3/2/1 picks vertex 3 (0, 0, 3), texture coordinate 2 (0.75, 1) and normal 1 (0, 1, 0).
        File.WriteAllText(Path.Combine(dir, "t.obj"),
            "# skipped\nv 1 0 0\nv 0 2 0\nv 0 0 3\nvt 0.25 0.5\nvt 0.75 1\nvn 0 1 0\nvn 0 0 -1\nf 3/2/1 1/1/2 2/2/2\n");
        string zip = dir + ".zip";
        // Zips the folder's files without recursing into subfolders and with no filter.
        new FastZip().CreateZip(zip, dir, false, null);

        ZMesh mesh = new ZMesh();
        // An entry that isn't in the archive should give false.
        Assert.False(mesh.LoadOBJ("missing.obj", zip));
        Assert.True(mesh.LoadOBJ("t.obj", zip));

        // ToFile writes placement, counts and id (30 bytes), then each corner's vertex, normal
        // and texture coordinate.
        MemoryStream stream = new MemoryStream();
        mesh.ToFile(new BinaryWriter(stream));
        // Skips the 30 header bytes and reads 32 bytes, the eight floats of the first corner.
        BinaryReader reader = new BinaryReader(new MemoryStream(stream.ToArray(), 30, 32));
        Assert.Equal(new[] { 0f, 0, 3, 0, 1, 0, 0.75f, 1 }, Enumerable.Range(0, 8).Select(i => reader.ReadSingle()));
    }
}

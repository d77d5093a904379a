using System;
using System.Windows.Forms;

namespace ClockSaver
{
    /// <summary>
    /// Settings dialog: the display mode and the clock skin, both stored through Options.
    /// </summary>
    partial class OptionsForm : Form
    {
        public OptionsForm()
        {
            InitializeComponent();

            cboDisplayMode.Items.AddRange(new object[] { Options.cDMNone, Options.cDM320, Options.cDM512,
                                                         Options.cDM640, Options.cDM800 });
            cboDisplayMode.SelectedItem = Options.DisplayMode;

            // Without a catalogue CreateDataset returns null and this throws, which Program reports.
            cboClock.DisplayMember = "title";
            cboClock.ValueMember = "id";
            cboClock.DataSource = Options.CreateDataset().Tables["skins"];
            cboClock.SelectedValue = Options.SelectedModel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Options.DisplayMode = cboDisplayMode.SelectedItem.ToString();
            Options.SelectedModel = (int)cboClock.SelectedValue;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

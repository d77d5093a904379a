using System.Drawing;
using System.Windows.Forms;

namespace ClockSaver
{
    /// <summary>
    /// Blacks out a monitor other than the primary one while the saver runs; the saver hooks its
    /// mouse and key events.
    /// </summary>
    public class frmSecondaryScreen : Form
    {
        public frmSecondaryScreen()
        {
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}

/*
 * Shows a 3D clock on the primary screen and opens a frmSecondaryScreen sized to each other
 * monitor. The constructor reads an XML config and the clock model from a zip archive, sizes the
 * OpenGL control by the chosen display mode, and wires input handlers on every form. Each timer
 * tick turns each mesh by its ID from the current time and swings the camera. The tick stores
 * camera values in the static ZViewConfigurator fields, which glDiv1_OnGLDraw reads when it
 * renders. After construction ends, any key, click or mouse move of more than 10 pixels closes the
 * saver.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CsGL.OpenGL;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;

namespace ClockSaver
{
    /// <summary>
    /// Title: Clock ScreenSaver
    /// Description: Minimalist ScreenSaver displaying a 3D
    ///              animated clock.
    /// </summary>
    partial class ScreenSaverForm : Form
    {
        #region Private fields

        /// <summary>
        /// Stays false until the first MouseMove, which only records the reference position for the
        /// 10-pixel exit test.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// True for the whole constructor so input raised while forms are created and shown cannot
        /// close the saver; cleared as its last step.
        /// </summary>
        private bool pSwiInitializing = true;
        
        private ZModel pModel;

        private ZVertex pEye;

        /// <summary>
        /// Camera swing in degrees, held within [-45, 45] by timRefresh_Tick.
        /// </summary>
        private double pAngle;

        private Point mouseLocation;

        private ZTexture pTex;

        /// <summary>
        /// DateTime ticks of the previous timer tick; zero means no tick has run yet.
        /// </summary>
        private long pLastTime = 0;

        /// <summary>
        /// Swing direction: true makes pAngle decrease.
        /// </summary>
        private bool pSwiInv;

        private List<frmSecondaryScreen> pSecondaryForms = new List<frmSecondaryScreen>();

        #endregion                

        public ScreenSaverForm()
        {
            Options vOptions = new Options();

            //
            //  Form initializations
            //
            InitializeComponent();
            SetupScreenSaver();

            // Undocking lets the fixed sizes below take effect; cDMNone docks it to Fill again.
            glDiv1.Dock = DockStyle.None;

            switch (Options.DisplayMode)
            {
                case Options.cDM320: glDiv1.Size = new Size(320, 240); break;
                case Options.cDM512: glDiv1.Size = new Size(512, 384); break;
                case Options.cDM640: glDiv1.Size = new Size(640, 480); break;
                case Options.cDM800: glDiv1.Size = new Size(800, 600); break;
                case Options.cDMNone: glDiv1.Dock = DockStyle.Fill; break;
            }

            // Falls back to filling the form when the fixed size is too tall, e.g. 800x600 on a
            // form 768 pixels high.
            if (glDiv1.Size.Height > this.Size.Height)
                glDiv1.Dock = DockStyle.Fill;

            if (glDiv1.Dock == DockStyle.None)
            {
                // Centres the control, e.g. 640x480 on a 1024x768 form lands at (192, 144); the
                // black form colour fills the margin.
                glDiv1.Location = new Point((this.Width - glDiv1.Width) / 2,
                                            (this.Height - glDiv1.Height) / 2);
                this.BackColor = Color.Black;
            }

            //
            //  Field initializations
            //
            pModel = new ZModel();
            pAngle = 0;
            pEye = new ZVertex();

            DataSet vDS = new DataSet();
            ZipFile vZip = new ZipFile(vOptions.ZipFile);
            ZipEntry vZipEntry = vZip.GetEntry(vOptions.ModelName);

            // The model entry is XML; the first row of its "cfg" table holds settings, and
            // FxTexture is optional.
            vDS.ReadXml(vZip.GetInputStream(vZipEntry));
            DataRow vRow1 = vDS.Tables["cfg"].Rows[0];

            if (vRow1["FxTexture"] != DBNull.Value)
            {
                Utility.TextureFx = new ZTexture(vRow1["FxTexture"].ToString(), vOptions.ZipFile, false);
            }

            ZViewConfigurator.pMoveOnX = 0;
            ZViewConfigurator.pMoveOnY = 0;
            // Starting camera distance; each timer tick overwrites pMoveOnZ.
            ZViewConfigurator.pMoveOnZ = -3.5f;

            pModel.Load(vDS, vOptions.ZipFile);

            // Tilts the model 70 degrees about X for every frame; no other shown code changes it.
            ZViewConfigurator.pRotateOnX = 70;

            pTex = new ZTexture("clock.bmp", vOptions.ZipFile, false);

            // Closes the archive handle opened here once the model and textures are loaded.
            vZip.Close();

            glDiv1.OnGLDraw += new EventHandler(glDiv1_OnGLDraw);

            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                Screen s = Screen.AllScreens[i];
                if (!s.Primary)
                {
                    frmSecondaryScreen f = new frmSecondaryScreen();
                    pSecondaryForms.Add(f);

                    // Forwarding input from every monitor lets movement, a click or a key on any
                    // screen close the saver.
                    f.MouseMove += new MouseEventHandler(ScreenSaverForm_MouseMove);
                    f.MouseDown += new MouseEventHandler(ScreenSaverForm_MouseDown);
                    f.KeyDown += new KeyEventHandler(ScreenSaverForm_KeyDown);

                    f.Show();
                    // Size and location are applied after Show, each taken from that monitor's
                    // bounds.
                    f.Size = s.Bounds.Size;
                    f.Location = s.Bounds.Location;
                }
                else
                {
                    // Moves the main form to the primary screen's origin.
                    this.Location = s.Bounds.Location;
                }

            }

            pSwiInitializing = false;
        }

        /// <summary>
        /// Draws two textured quads that meet at x = 0, z = -5 as a bent backdrop, the left one
        /// dimmer (grey 200) than the right (white). It then resets the modelview, applies the
        /// shared camera values and renders the model.
        /// </summary>
        private void glDiv1_OnGLDraw(object sender, EventArgs e)
        {
            OpenGL.glTranslatef(0, 0, 2);
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, pTex.OpenGLID);
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glColor3ub(200, 200, 200);
            OpenGL.glTexCoord2f(-0.5f, 0); OpenGL.glVertex3f(-2, -1, -4);
            OpenGL.glTexCoord2f(0.5f, 0); OpenGL.glVertex3f(0, -1, -5);
            OpenGL.glTexCoord2f(0.5f, 1); OpenGL.glVertex3f(0, 1, -5);
            OpenGL.glTexCoord2f(-0.5f, 1); OpenGL.glVertex3f(-2, 1, -4);

            OpenGL.glColor3ub(255, 255, 255);
            OpenGL.glTexCoord2f(0.5f, 0); OpenGL.glVertex3f(0, -1, -5);
            OpenGL.glTexCoord2f(1.5f, 0); OpenGL.glVertex3f(2, -1, -4);
            OpenGL.glTexCoord2f(1.5f, 1); OpenGL.glVertex3f(2, 1, -4);
            OpenGL.glTexCoord2f(0.5f, 1); OpenGL.glVertex3f(0, 1, -5);
            OpenGL.glEnd();

            // Clearing depth after the backdrop keeps the backdrop from hiding any part of the
            // model.
            OpenGL.glClear(OpenGL.GL_DEPTH_BUFFER_BIT);
            OpenGL.glLoadIdentity();

            OpenGL.glTranslatef(ZViewConfigurator.pMoveOnX,
                                ZViewConfigurator.pMoveOnY,
                                ZViewConfigurator.pMoveOnZ);

            // OpenGL applies the last rotation first, so the model is turned about Z, tilted about
            // X, then swung about Y by the camera angle.
            OpenGL.glRotatef(ZViewConfigurator.pRotateOnY, 0, 1, 0);
            OpenGL.glRotatef(ZViewConfigurator.pRotateOnX, 1, 0, 0);
            OpenGL.glRotatef(ZViewConfigurator.pRotateOnZ, 0, 0, 1);

            pModel.Render();
        }

        /// <summary>
        /// Captures and hides the mouse and covers the primary screen before the constructor sizes
        /// the GL control.
        /// </summary>
        private void SetupScreenSaver()
        {
            //  Mouse is captured and hidden as soon as the form opens, despite
            //  the way it looks while you're setting it up
            this.Capture = true;
            Cursor.Hide();

            //  Size our form to the primary screen
            Bounds = Screen.PrimaryScreen.Bounds;
            WindowState = FormWindowState.Maximized;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void ScreenSaverForm_MouseMove(object sender, MouseEventArgs e)
        {
            //handle the situation where they're moving the mouse to 
            //get the cursor back. In this, check to see if the Mouse
            //has moved a certain distance, not just if it has moved
            //at all.

            if (!isActive)
            {
                //  They've just activated the ScreenSaver
                //  via the Preview. Record the mouse position
                //  and Activate the ScreenSaver.
                mouseLocation = Control.MousePosition;
                isActive = true;
            }
            else
            {
                //  Mouse has moved, and ScreenSaver is activated
                //  Check to see if the mouse has moved far enough
                //  to trigger the end of the ScreenSaver.
                if (Math.Abs(Control.MousePosition.X - mouseLocation.X) > 10 ||
                    Math.Abs(Control.MousePosition.Y - mouseLocation.Y) > 10)
                {
                    if (!pSwiInitializing)
                        Close();
                }
            }
        }

        private void ScreenSaverForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!pSwiInitializing)
                Close();
        }

        private void ScreenSaverForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (!pSwiInitializing)
                Close();
        }

        /// <summary>
        /// Swallowing the SC_SCREENSAVE system command with a zero result keeps Windows from
        /// starting a screen saver while this one runs.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_SCREENSAVE = 0xF140;

            if (m.Msg == WM_SYSCOMMAND)
            {
                if (m.WParam == (IntPtr)SC_SCREENSAVE)
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        } 

        protected override void OnClosing(CancelEventArgs e)
        {
            // Secondary forms close only if the base handlers left the close uncancelled.
            base.OnClosing(e);
            if (!e.Cancel)
            {
                foreach (frmSecondaryScreen frm in pSecondaryForms)
                {
                    frm.Close();
                }
            }
        }

        private void timRefresh_Tick(object sender, EventArgs e)
        {
            DateTime vDT = DateTime.Now;
            // The time since the last tick, in DateTime ticks (100 ns each).
            float vElapsed = vDT.Ticks - pLastTime;

            //first time
            if (pLastTime == 0)
            {
                vElapsed = 0;
                pAngle = 0;
            }

            pLastTime = vDT.Ticks;

           // With the designer's Interval of 10, the divisor is 200000 ticks, so 10 ms elapsed
           // gives 0.5.
           vElapsed /= (timRefresh.Interval * 20000);

            foreach (ZMesh mesh in pModel.Meshes)
            {
                switch (mesh.ID)
                {
                    // 30 degrees per hour plus 0.5 per minute, negated: at 3:30 this gives -90 -
                    // 15 = -105.
                    case 1: mesh.Rot.y = -(vDT.Hour * 30f) - vDT.Minute / 2f; break;   // Hour
                    // 6 degrees per minute plus 0.1 per second: at 3:30:20 this gives -180 - 2 =
                    // -182.
                    case 2: mesh.Rot.y = -(vDT.Minute * 6) - vDT.Second / 10f; break;  // Minute
                    case 3: mesh.Rot.y = -(vDT.Second * 6); break;                     // Seconds
                    case 4: mesh.Rot.y = vDT.Day * -11; break;                         // Day
                    // Monday gives 0 and Sunday, DayOfWeek 0, gives +51.
                    case 5: mesh.Rot.y = ((int)vDT.DayOfWeek - 1) * -51; break;        // Week day

                    // Case 6 is the clock base. It doesn't move.
                    case 7: mesh.Rot.y = vDT.Hour * 15 + vDT.Minute / 2f; break;       // hour reflex
                    // Meshes 8 and 9 accumulate elapsed time instead of reading the clock, turning
                    // about 50 degrees per second at the nominal interval in opposite directions.
                    case 8: mesh.Rot.y += vElapsed; break;  // ecliptic
                    case 9: mesh.Rot.y -= vElapsed; break;  // ecliptic reflex
                    // Unlike mesh 3, this includes milliseconds, at 0.006 per ms (6 per second),
                    // so it turns smoothly.
                    case 10: mesh.Rot.y = -(vDT.Second * 6 + vDT.Millisecond * 0.006f); break; // seconds
                    // Day 1 gives 44.707317.
                    case 11: mesh.Rot.y = vDT.Day * 11.707317f + 33; break;  // day
                }
            }

            // The camera swings at a quarter of the ecliptic rate.
            vElapsed /= 4.0f;

            // At 10 ms per tick pAngle moves 0.0625 degrees, so a full sweep from -45 to 45 takes
            // about 14.4 seconds.
            if (pSwiInv)
                pAngle -= 0.5 * vElapsed;
            else
                pAngle += 0.5 * vElapsed;

            // Clamps an overshoot to the bound and reverses direction.
            if (pAngle > 45 || pAngle < -45)
            {
                pSwiInv = !pSwiInv;
                if (pAngle > 45)
                    pAngle = 45;
                else
                    pAngle = -45;
            }

            ZViewConfigurator.pRotateOnY = (float)pAngle;
            // The camera is at -3.5 when facing straight on and about -3.646 at ±45 degrees.
            ZViewConfigurator.pMoveOnZ = -4 + (float)(Math.Cos(pAngle * Math.PI / 180.0) * 0.5);

            // Asks the GL control to repaint so the new rotations are drawn.
            glDiv1.Invalidate();
        }
    }

}

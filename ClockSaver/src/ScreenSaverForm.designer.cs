namespace ClockSaver
{
    partial class ScreenSaverForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timRefresh;
        private glDiv.glDiv glDiv1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timRefresh = new System.Windows.Forms.Timer(this.components);
            this.glDiv1 = new glDiv.glDiv();
            this.SuspendLayout();
            // 
            // timRefresh
            // 
            this.timRefresh.Enabled = true;
            this.timRefresh.Interval = 10;
            this.timRefresh.Tick += new System.EventHandler(this.timRefresh_Tick);
            // 
            // glDiv1
            // 
            this.glDiv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glDiv1.Location = new System.Drawing.Point(0, 0);
            this.glDiv1.Name = "glDiv1";
            this.glDiv1.Size = new System.Drawing.Size(472, 454);
            this.glDiv1.TabIndex = 0;
            this.glDiv1.Text = "glDiv";
            this.glDiv1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverForm_MouseDown);
            this.glDiv1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverForm_MouseMove);
            this.glDiv1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenSaverForm_KeyDown);
            // 
            // ScreenSaverForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(472, 454);
            this.Controls.Add(this.glDiv1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScreenSaverForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverForm_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenSaverForm_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverForm_MouseDown);
            this.ResumeLayout(false);

        }

        #endregion
    }

}

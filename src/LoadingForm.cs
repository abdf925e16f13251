/*
 * Shows a small borderless, topmost window centred on screen, whose one label takes its text from
 * the LoadingForm section of the chosen language file. A 100 ms timer polls Program.IsStarted and
 * closes the window on the first tick that finds it set.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// The window shown while MainBoard starts. MainBoard's constructor shows it with ShowDialog on
    /// a pool thread; it closes itself once Program.IsStarted is set.
    /// </summary>
    public class LoadingForm : Form
    {
        private Label lbl_Loading;
        private Timer startedTimer;
        private System.ComponentModel.IContainer components = null;

        public LoadingForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the label. A missing language file,
            // section or key leaves the label empty, because ReadValue then gives "".
            SetLanguages();
        }

        /// <summary>
        /// Ticks run on the thread that shows this form, so Close is called on the form's own
        /// thread.
        /// </summary>
        private void startedTimer_Tick(object sender, EventArgs e)
        {
            if (Program.IsStarted)
            {
                startedTimer.Stop();
                Close();
            }
        }

        #region languages

        public void SetLanguages()
        {
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", Program.GetSelectedIniFile()), "LoadingForm");
            lbl_Loading.Text = m_Lang.ReadValue("lbl_Loading");
        }

        #endregion

        #region windows generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbl_Loading = new System.Windows.Forms.Label();
            this.startedTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbl_Loading
            // 
            this.lbl_Loading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Loading.Name = "lbl_Loading";
            this.lbl_Loading.TabIndex = 0;
            this.lbl_Loading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // startedTimer
            // 
            this.startedTimer.Enabled = true;
            this.startedTimer.Interval = 100;
            this.startedTimer.Tick += new System.EventHandler(this.startedTimer_Tick);
            // 
            // LoadingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 80);
            this.Controls.Add(this.lbl_Loading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoadingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Paints the window title itself, left of the close button and cut with an ellipsis when it is too
 * long. It hands a close-button click and a double-click on the band to the MainBoard that holds
 * it. Setting TitleString repaints the band.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// The top band of the borderless main window: the title across its top and the close button.
    /// </summary>
    public class PlayerHeader : UserControl
    {
        private Button btn_Close;
        private string _TitleString = string.Empty;

        public PlayerHeader()
        {
            InitializeComponent();
        }

        public string TitleString
        {
            get { return _TitleString; }
            set
            {
                // Null is stored as empty, so OnPaint always has a string to draw.
                _TitleString = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The text box starts 8 px in and stops 8 px short of the button. At the designed 912
            // px width with a 24 px button, it is 912 - 24 - 16 = 880 px wide and 40 px high, the
            // band's full height.
            TextRenderer.DrawText(e.Graphics, _TitleString, Font, new Rectangle(8, 0, Width - btn_Close.Width - 16, 40), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // FindForm gives null when the header is on no form. The cast gives null on a form
            // other than MainBoard, and then the click does nothing.
            MainBoard mainBoard = FindForm() as MainBoard;
            if (mainBoard != null)
                mainBoard.CloseForm();
        }

        /// <summary>
        /// The header stands for the borderless window's title bar: a double-click there switches
        /// full screen, as a maximize would.
        /// </summary>
        private void PlayerHeader_DoubleClick(object sender, EventArgs e)
        {
            MainBoard mainBoard = FindForm() as MainBoard;
            if (mainBoard != null)
                mainBoard.FullScreen();
        }

        #region windows generated code

        private void InitializeComponent()
        {
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.FlatAppearance.BorderSize = 0;
            this.btn_Close.ForeColor = System.Drawing.Color.White;
            this.btn_Close.Location = new System.Drawing.Point(880, 8);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(24, 24);
            this.btn_Close.TabIndex = 0;
            this.btn_Close.Text = "X";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // PlayerHeader
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(54)))), ((int)(((byte)(72)))));
            this.Controls.Add(this.btn_Close);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "PlayerHeader";
            this.Size = new System.Drawing.Size(912, 40);
            this.DoubleClick += new System.EventHandler(this.PlayerHeader_DoubleClick);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

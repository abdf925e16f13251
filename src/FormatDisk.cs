/*
 * Clears a removable drive by deleting every file and folder at its root after the user confirms.
 * The constructor lists the drive first and then loads the window's title, button text and three
 * messages from the selected language file. The Format button checks that a drive is listed, asks
 * Yes or No, deletes, and reports that it is done. Nothing is deleted unless the user answers Yes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public class FormatDisk : Form
    {
        private ComboBox cb_Driver;
        private Button btn_Format;
        private string _NoDriverText;
        private string _ConfirmText;
        private string _DoneText;
        private System.ComponentModel.IContainer components = null;

        public FormatDisk()
        {
            InitializeComponent();

            GetDrivers();

            //set the languages.
            SetLanguages();
        }

        private void btn_Format_Click(object sender, EventArgs e)
        {
            // The list is empty when no removable drive qualifies, and then this message is the
            // only result.
            if (string.IsNullOrEmpty(cb_Driver.Text))
            {
                MessageBox.Show(_NoDriverText, this.Text); return;
            }
            if (MessageBox.Show(_ConfirmText, this.Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // The combo box shows DriveInfo's ToString, which is its Name, so Text is the drive
            // root, for example "E:\".
            DirectoryInfo root = new DirectoryInfo(cb_Driver.Text);
            foreach (FileInfo file in root.GetFiles())
            {
                // If a delete throws, the handler stops there, the remaining entries stay, and the
                // done message is not shown.
                file.Delete();
            }
            foreach (DirectoryInfo dir in root.GetDirectories())
            {
                // Passing true deletes each subfolder together with everything inside it.
                dir.Delete(true);
            }
            MessageBox.Show(_DoneText, this.Text);
        }

        private void GetDrivers()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Only the first removable drive whose letter is not A is added, because the loop
                // breaks after it.
                if (drive.DriveType == DriveType.Removable && !drive.Name.Substring(0, 1).Equals("A"))
                {
                    cb_Driver.Items.Add(drive);
                    break;
                }
            }
        }

        #region languages

        public void SetLanguages()
        {
            string languageFilePath = Program.GetSelectedIniFile();
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", languageFilePath), "FormatDisk");
            this.Text = m_Lang.ReadValue("formatDiskTitle");
            btn_Format.Text = m_Lang.ReadValue("btn_Format");
            // The messages are kept in fields because the button handler shows them later.
            _NoDriverText = m_Lang.ReadValue("msg_NoDriver");
            _ConfirmText = m_Lang.ReadValue("msg_Confirm");
            _DoneText = m_Lang.ReadValue("msg_Done");
        }

        #endregion

        #region windows generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cb_Driver = new System.Windows.Forms.ComboBox();
            this.btn_Format = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cb_Driver
            // 
            this.cb_Driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Driver.FormattingEnabled = true;
            this.cb_Driver.Location = new System.Drawing.Point(12, 12);
            this.cb_Driver.Name = "cb_Driver";
            this.cb_Driver.Size = new System.Drawing.Size(250, 20);
            this.cb_Driver.TabIndex = 0;
            // 
            // btn_Format
            // 
            this.btn_Format.Location = new System.Drawing.Point(268, 10);
            this.btn_Format.Name = "btn_Format";
            this.btn_Format.Size = new System.Drawing.Size(75, 23);
            this.btn_Format.TabIndex = 1;
            this.btn_Format.Text = "格式化";
            this.btn_Format.UseVisualStyleBackColor = true;
            this.btn_Format.Click += new System.EventHandler(this.btn_Format_Click);
            // 
            // FormatDisk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 45);
            this.Controls.Add(this.btn_Format);
            this.Controls.Add(this.cb_Driver);
            this.Name = "FormatDisk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "格式化";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}

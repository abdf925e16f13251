/*
 * Loads the settings file's language, car caption and backup folder into a dialog, lets the user
 * change them, and writes them back on Save. After saving, it reloads the dialog's own texts and
 * then those of its owning main window. The constructor builds the language list from the .ini
 * files in the Globalization folder under the application's base directory before it selects the
 * stored value, so that the stored name can match an item. The backup folder box is read-only and
 * changes only through the folder browser.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// Edits the settings file's language file, car caption and backup folder, and applies them
    /// to the main window that owns it.
    /// </summary>
    public class Configuration : Form
    {
        private Label lbl_Language;
        private ComboBox cb_Language;
        private Label lbl_CarCaption;
        private TextBox txt_CarCaption;
        private Label lbl_BackupDir;
        private TextBox txt_BackupDir;
        private Button btn_BackupDir;
        private Button btn_Save;
        private FolderBrowserDialog folderBrowserDialog;
        private System.ComponentModel.IContainer components = null;

        public Configuration()
        {
            InitializeComponent();

            // The choices are the language files' names, as the settings file stores them.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Globalization"), "*.ini"))
            {
                cb_Language.Items.Add(Path.GetFileName(file));
            }
            Implementation.IniFile ini = new Implementation.IniFile();
            // If the stored name is not among the listed files, nothing is selected, and a Save
            // without a choice writes an empty Language.
            cb_Language.SelectedItem = ini.ReadValue("Language");
            txt_CarCaption.Text = ini.ReadValue("CarCaption");
            txt_BackupDir.Text = ini.ReadValue("BackupDir");

            //set the languages.
            SetLanguages();
        }

        private void btn_BackupDir_Click(object sender, EventArgs e)
        {
            // On Cancel the backup folder box keeps its previous path.
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                txt_BackupDir.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            Implementation.IniFile ini = new Implementation.IniFile();
            // With a DropDownList style, Text is the selected file name, or empty when nothing is
            // selected.
            ini.WriteValue("Language", cb_Language.Text);
            ini.WriteValue("CarCaption", txt_CarCaption.Text);
            ini.WriteValue("BackupDir", txt_BackupDir.Text);

            // The owner is the main window that opened this one; it takes the new texts at once.
            SetLanguages();
            // The dialog must be shown with a MainBoard as its owner, otherwise mainBoard is null
            // at the next call.
            MainBoard mainBoard = Owner as MainBoard;
            mainBoard.SetLanguages();
            mainBoard.UpdateMainBoardTitle(txt_CarCaption.Text);
        }

        #region languages

        public void SetLanguages()
        {
            string languageFilePath = Program.GetSelectedIniFile();
            // Every key in the Configuration section is named after the control or title it
            // labels.
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", languageFilePath), "Configuration");
            this.Text = m_Lang.ReadValue("configurationTitle");
            lbl_Language.Text = m_Lang.ReadValue("lbl_Language");
            lbl_CarCaption.Text = m_Lang.ReadValue("lbl_CarCaption");
            lbl_BackupDir.Text = m_Lang.ReadValue("lbl_BackupDir");
            btn_BackupDir.Text = m_Lang.ReadValue("btn_BackupDir");
            btn_Save.Text = m_Lang.ReadValue("btn_Save");
        }

        #endregion

        #region windows generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not when the finalizer runs.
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
            this.lbl_Language = new System.Windows.Forms.Label();
            this.cb_Language = new System.Windows.Forms.ComboBox();
            this.lbl_CarCaption = new System.Windows.Forms.Label();
            this.txt_CarCaption = new System.Windows.Forms.TextBox();
            this.lbl_BackupDir = new System.Windows.Forms.Label();
            this.txt_BackupDir = new System.Windows.Forms.TextBox();
            this.btn_BackupDir = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lbl_Language
            // 
            this.lbl_Language.AutoSize = true;
            this.lbl_Language.Location = new System.Drawing.Point(12, 15);
            this.lbl_Language.Name = "lbl_Language";
            this.lbl_Language.Size = new System.Drawing.Size(29, 12);
            this.lbl_Language.TabIndex = 0;
            this.lbl_Language.Text = "语言";
            // 
            // cb_Language
            // 
            this.cb_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Language.FormattingEnabled = true;
            this.cb_Language.Location = new System.Drawing.Point(110, 12);
            this.cb_Language.Name = "cb_Language";
            this.cb_Language.Size = new System.Drawing.Size(272, 20);
            this.cb_Language.TabIndex = 1;
            // 
            // lbl_CarCaption
            // 
            this.lbl_CarCaption.AutoSize = true;
            this.lbl_CarCaption.Location = new System.Drawing.Point(12, 45);
            this.lbl_CarCaption.Name = "lbl_CarCaption";
            this.lbl_CarCaption.Size = new System.Drawing.Size(53, 12);
            this.lbl_CarCaption.TabIndex = 2;
            this.lbl_CarCaption.Text = "车辆编号";
            // 
            // txt_CarCaption
            // 
            this.txt_CarCaption.Location = new System.Drawing.Point(110, 42);
            this.txt_CarCaption.Name = "txt_CarCaption";
            this.txt_CarCaption.Size = new System.Drawing.Size(272, 21);
            this.txt_CarCaption.TabIndex = 3;
            // 
            // lbl_BackupDir
            // 
            this.lbl_BackupDir.AutoSize = true;
            this.lbl_BackupDir.Location = new System.Drawing.Point(12, 75);
            this.lbl_BackupDir.Name = "lbl_BackupDir";
            this.lbl_BackupDir.Size = new System.Drawing.Size(53, 12);
            this.lbl_BackupDir.TabIndex = 4;
            this.lbl_BackupDir.Text = "备份路径";
            // 
            // txt_BackupDir
            // 
            this.txt_BackupDir.Location = new System.Drawing.Point(110, 72);
            this.txt_BackupDir.Name = "txt_BackupDir";
            this.txt_BackupDir.ReadOnly = true;
            this.txt_BackupDir.Size = new System.Drawing.Size(272, 21);
            this.txt_BackupDir.TabIndex = 5;
            // 
            // btn_BackupDir
            // 
            this.btn_BackupDir.Location = new System.Drawing.Point(388, 71);
            this.btn_BackupDir.Name = "btn_BackupDir";
            this.btn_BackupDir.Size = new System.Drawing.Size(75, 23);
            this.btn_BackupDir.TabIndex = 6;
            this.btn_BackupDir.Text = "浏览";
            this.btn_BackupDir.UseVisualStyleBackColor = true;
            this.btn_BackupDir.Click += new System.EventHandler(this.btn_BackupDir_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(388, 107);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 7;
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 142);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_BackupDir);
            this.Controls.Add(this.txt_BackupDir);
            this.Controls.Add(this.lbl_BackupDir);
            this.Controls.Add(this.txt_CarCaption);
            this.Controls.Add(this.lbl_CarCaption);
            this.Controls.Add(this.cb_Language);
            this.Controls.Add(this.lbl_Language);
            this.Name = "Configuration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}

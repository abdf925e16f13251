/*
 * Lets the user back up media files from a removable drive into a chosen folder. At start the form
 * lists a removable drive and the saved backup folder. Choosing the drive or pressing refresh
 * scans it into a list of MediaInfo bound to the grid, once for each pattern in the VideoFilter
 * app setting. Start hands that list, the folder and the drive name to a BackgroundWorker, which
 * copies the files in 1 MiB chunks, keeps their folders and reports a percentage over the bytes of
 * the whole list. Pause cancels the worker, and the completion handler restores the buttons and
 * tells whether every file was copied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;

namespace VehicleVideoPlayer
{
    public class BackupMedias : Form
    {
        private DataGridView dgv_MediaList;
        private TextBox txt_BackupDir;
        private Button btn_BackupDir;
        private Button btn_StartBackup;
        private ProgressBar progress4Backup;
        private ComboBox cb_Driver;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private FolderBrowserDialog folderBrowserDialog;
        /// <summary>
        /// Progress reporting and cancellation work only because the constructor turns both on;
        /// without them ReportProgress and CancelAsync throw InvalidOperationException.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        private Button btn_PauseBackup;
        private PictureBox pictureBox1;
        private Button btn_Refresh;
        private System.ComponentModel.IContainer components = null;

        public BackupMedias()
        {
            InitializeComponent();

            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            GetDrivers();

            Implementation.IniFile ini = new Implementation.IniFile();
            // The saved value is shown as read; Start checks later that it names an existing
            // folder.
            txt_BackupDir.Text = ini.ReadValue("BackupDir");

            //set the languages.
            SetLanguages();

            //initialize SyncContext.
            UISync.Init(this);
        }

        private void btn_BackupDir_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                txt_BackupDir.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Start needs an existing folder and a non-empty grid list. The Start button stays
        /// disabled while the worker runs, so RunWorkerAsync is not called on a busy worker.
        /// </summary>
        private void btn_StartBackup_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(txt_BackupDir.Text.Trim()))
            {
                MessageBox.Show("backup directory is not exist！"); return;
            }
            else
            {
                List<MediaInfo> list = dgv_MediaList.DataSource as List<MediaInfo>;
                if (list != null && list.Count > 0)
                {
                    // The worker gets the list, the backup folder and the card as they are now, so that
                    // a refresh or another folder chosen meanwhile leaves the running backup alone.
                    backgroundWorker.RunWorkerAsync(Tuple.Create(list, txt_BackupDir.Text, cb_Driver.Text));
                    btn_StartBackup.Enabled = false;
                    btn_PauseBackup.Enabled = true;
                }
                else { MessageBox.Show("you should select files for backup！"); }
            }
        }
        private void cb_Driver_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshMediaList();
        }
        /// <summary>
        /// Scans on the UI thread, so the form doesn't respond until GetMediaList returns, and the
        /// folder button is off only for that span. Nothing happens while no drive is listed.
        /// </summary>
        private void RefreshMediaList()
        {
            if (string.IsNullOrEmpty(cb_Driver.Text)) return;
            btn_BackupDir.Enabled = false;
            dgv_MediaList.DataSource = GetMediaList(cb_Driver.Text, ConfigurationManager.AppSettings["VideoFilter"]);
            btn_BackupDir.Enabled = true;
        }
        private void GetDrivers()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Because of the break, only the first removable drive found is added, and drive A
                // is passed over, so the list holds at most one drive.
                if (drive.DriveType == DriveType.Removable && !drive.Name.Substring(0, 1).Equals("A"))
                {
                    cb_Driver.Items.Add(drive);
                    break;
                }
            }
        }
        /// <summary>
        /// Each semicolon-separated pattern is searched over the whole drive in turn. With a filter
        /// such as "*.mp4;*.avi" the drive is walked twice and the MP4 results come before the AVI
        /// ones. A file matching two patterns is listed once for each.
        /// </summary>
        private List<MediaInfo> GetMediaList(string driverPath, string filterString)
        {
            List<MediaInfo> list = new List<MediaInfo>();
            string[] filterArray = filterString.Split(';');
            foreach (string filter in filterArray)
            {
                // The folders are searched one by one, so a folder that can't be read, such as a
                // protected system folder, is skipped and doesn't stop the whole scan.
                List<string> paths = new List<string>();
                // Breadth-first: the queue starts at the drive root, and each folder that is read
                // adds its subfolders.
                Queue<string> folders = new Queue<string>(new[] { driverPath });
                while (folders.Count > 0)
                {
                    string folder = folders.Dequeue();
                    try
                    {
                        paths.AddRange(Directory.GetFiles(folder, filter));
                        foreach (string subFolder in Directory.GetDirectories(folder)) folders.Enqueue(subFolder);
                    }
                    catch (UnauthorizedAccessException) { }
                }
                foreach (string path in paths)
                {
                    MediaInfo mediaInfo = new MediaInfo();
                    mediaInfo.FileName = Path.GetFileName(path);
                    mediaInfo.FilePath = Path.GetDirectoryName(path);
                    mediaInfo.FullPath = path;
                    FileInfo fileInfo = new FileInfo(path);
                    // FileSize is read once here. The copy's total and its percentages are based
                    // on it.
                    mediaInfo.FileSize = fileInfo.Length;
                    list.Add(mediaInfo);
                }
            }
            return list;
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is checked here once, and after that only between chunks in CopyFile.
            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true; e.Result = -1;
            }
            else
            {
                long readedTotalLength = 0;
                long totalLength = 0;

                Tuple<List<MediaInfo>, string, string> backup = (Tuple<List<MediaInfo>, string, string>)e.Argument;
                List<MediaInfo> list = backup.Item1;
                foreach (MediaInfo mediaInfo in list)
                {
                    totalLength += mediaInfo.FileSize;
                }
                foreach (MediaInfo mediaInfo in list)
                {
                    // The destination keeps the file's folders below the card, so files with the same
                    // name in different folders don't overwrite each other.
                    string toFile = Path.Combine(backup.Item2, mediaInfo.FullPath.Substring(backup.Item3.Length).TrimStart('\\', '/'));
                    // Creates every missing folder on that path and does nothing when they exist.
                    Directory.CreateDirectory(Path.GetDirectoryName(toFile));
                    int copyResult = CopyFile(mediaInfo.FullPath, toFile, readedTotalLength, totalLength);
                    // On cancel the result becomes -1 and the rest of the list is skipped.
                    // Otherwise Result holds the bytes copied so far, and readedTotalLength is the
                    // offset CopyFile starts its percentages from.
                    if (copyResult == -1) { e.Result = -1; break; }
                    e.Result = readedTotalLength = readedTotalLength + mediaInfo.FileSize;
                }
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the bar can be set directly. The values stay within 0 to
            // 100 as long as the file sizes still match those read at scan time.
            progress4Backup.Value = e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btn_PauseBackup.Enabled = false;
            btn_StartBackup.Enabled = true;
            // A failed copy (Error) or a cancel before the first file (Cancelled) has no Result.
            if (e.Error != null || e.Cancelled || e.Result.ToString() == "-1") MessageBox.Show("backup interrupted!"); else MessageBox.Show("backup completely！");
            // Resets the bar whatever the outcome, so the next run starts at zero.
            progress4Backup.Value = 0;
        }

        /// <summary>
        /// Stops rather than pauses. The worker ends at its next chunk, and a later Start copies
        /// the whole list again from the first file, recreating each destination.
        /// </summary>
        private void btn_PauseBackup_Click(object sender, EventArgs e)
        {
            btn_PauseBackup.Enabled = false;
            // Start comes back in RunWorkerCompleted, once the worker has stopped.
            btn_StartBackup.Enabled = !backgroundWorker.IsBusy;
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Returns 1 when the whole source was copied and -1 when cancellation is seen between
        /// chunks. A cancelled destination keeps the bytes written so far. readedTotalLength is a
        /// copy, so adding to it here doesn't change DoWork's count.
        /// </summary>
        private int CopyFile(string fromFile, string toFile, long readedTotalLength, long totalLength)
        {
            // The source is only read, so read-only files and write-protected cards are copied too;
            // both streams are closed however the copy ends.
            using (FileStream from = new FileStream(fromFile, FileMode.Open, FileAccess.Read))
            using (FileStream to = new FileStream(toFile, FileMode.Create))
            {
                byte[] buffer = new byte[1024 * 1024];
                int r = from.Read(buffer, 0, buffer.Length);
                while (r != 0)
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        from.Close(); to.Close(); buffer = null;
                        return -1;
                    }
                    to.Write(buffer, 0, r);
                    readedTotalLength += r;
                    // This is the percent of the whole backup. With 200 MiB in the list and 100
                    // MiB already done, the first 1 MiB chunk gives (100 + 1) * 100 / 200 = 50
                    // after integer division.
                    int progressPercentage = (int)(readedTotalLength * 100 / totalLength);
                    backgroundWorker.ReportProgress(progressPercentage);
                    r = from.Read(buffer, 0, buffer.Length);
                }
                from.Close(); to.Close(); buffer = null;
                return 1;
            }
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            // After the scan the caption becomes fixed English text instead of the text
            // SetLanguages loaded.
            btn_Refresh.Text="loading..";
            RefreshMediaList();
            btn_Refresh.Text = "refreash";
        }

        private void BackupMedias_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ends what UISync.Init set up in the constructor.
            UISync.Dispose();
        }

        #region languages

        /// <summary>
        /// Reads the captions from the BackupMedias section of the language file in the
        /// Globalization folder, as chosen by Program.GetSelectedIniFile. The captions it reads
        /// replace the designer's defaults.
        /// </summary>
        public void SetLanguages()
        {
            string languageFilePath = Program.GetSelectedIniFile();
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", languageFilePath), "BackupMedias");
            this.Text = m_Lang.ReadValue("backupMediasTitle");
            btn_Refresh.Text = m_Lang.ReadValue("btn_Refresh");
            btn_BackupDir.Text = m_Lang.ReadValue("btn_BackupDir");
            btn_PauseBackup.Text = m_Lang.ReadValue("btn_PauseBackup");
            btn_StartBackup.Text = m_Lang.ReadValue("btn_StartBackup");
            Column1.HeaderText = m_Lang.ReadValue("Column1");
            Column2.HeaderText = m_Lang.ReadValue("Column2");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupMedias));
            this.dgv_MediaList = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txt_BackupDir = new System.Windows.Forms.TextBox();
            this.btn_BackupDir = new System.Windows.Forms.Button();
            this.btn_StartBackup = new System.Windows.Forms.Button();
            this.progress4Backup = new System.Windows.Forms.ProgressBar();
            this.cb_Driver = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.btn_PauseBackup = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_Refresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MediaList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_MediaList
            // 
            this.dgv_MediaList.AllowUserToAddRows = false;
            this.dgv_MediaList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_MediaList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgv_MediaList.Location = new System.Drawing.Point(53, 67);
            this.dgv_MediaList.Name = "dgv_MediaList";
            this.dgv_MediaList.ReadOnly = true;
            this.dgv_MediaList.RowTemplate.Height = 23;
            this.dgv_MediaList.Size = new System.Drawing.Size(410, 301);
            this.dgv_MediaList.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "FileName";
            this.Column1.HeaderText = "文件名";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 150;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "FilePath";
            this.Column2.HeaderText = "路径";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 300;
            // 
            // txt_BackupDir
            // 
            this.txt_BackupDir.Location = new System.Drawing.Point(53, 38);
            this.txt_BackupDir.Name = "txt_BackupDir";
            this.txt_BackupDir.ReadOnly = true;
            this.txt_BackupDir.Size = new System.Drawing.Size(329, 21);
            this.txt_BackupDir.TabIndex = 2;
            // 
            // btn_BackupDir
            // 
            this.btn_BackupDir.Location = new System.Drawing.Point(388, 38);
            this.btn_BackupDir.Name = "btn_BackupDir";
            this.btn_BackupDir.Size = new System.Drawing.Size(75, 23);
            this.btn_BackupDir.TabIndex = 3;
            this.btn_BackupDir.Text = "备份路径";
            this.btn_BackupDir.UseVisualStyleBackColor = true;
            this.btn_BackupDir.Click += new System.EventHandler(this.btn_BackupDir_Click);
            // 
            // btn_StartBackup
            // 
            this.btn_StartBackup.Location = new System.Drawing.Point(388, 374);
            this.btn_StartBackup.Name = "btn_StartBackup";
            this.btn_StartBackup.Size = new System.Drawing.Size(75, 23);
            this.btn_StartBackup.TabIndex = 5;
            this.btn_StartBackup.Text = "开始备份";
            this.btn_StartBackup.UseVisualStyleBackColor = true;
            this.btn_StartBackup.Click += new System.EventHandler(this.btn_StartBackup_Click);
            // 
            // progress4Backup
            // 
            this.progress4Backup.Location = new System.Drawing.Point(53, 374);
            this.progress4Backup.Name = "progress4Backup";
            this.progress4Backup.Size = new System.Drawing.Size(248, 23);
            this.progress4Backup.TabIndex = 6;
            // 
            // cb_Driver
            // 
            this.cb_Driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Driver.FormattingEnabled = true;
            this.cb_Driver.Location = new System.Drawing.Point(53, 12);
            this.cb_Driver.Name = "cb_Driver";
            this.cb_Driver.Size = new System.Drawing.Size(329, 20);
            this.cb_Driver.TabIndex = 0;
            this.cb_Driver.SelectedIndexChanged += new System.EventHandler(this.cb_Driver_SelectedIndexChanged);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // btn_PauseBackup
            // 
            this.btn_PauseBackup.Enabled = false;
            this.btn_PauseBackup.Location = new System.Drawing.Point(307, 374);
            this.btn_PauseBackup.Name = "btn_PauseBackup";
            this.btn_PauseBackup.Size = new System.Drawing.Size(75, 23);
            this.btn_PauseBackup.TabIndex = 7;
            this.btn_PauseBackup.Text = "暂停备份";
            this.btn_PauseBackup.UseVisualStyleBackColor = true;
            this.btn_PauseBackup.Click += new System.EventHandler(this.btn_PauseBackup_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(38, 385);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Location = new System.Drawing.Point(388, 10);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 23);
            this.btn_Refresh.TabIndex = 9;
            this.btn_Refresh.Text = "刷新当前";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // BackupMedias
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 409);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_PauseBackup);
            this.Controls.Add(this.cb_Driver);
            this.Controls.Add(this.progress4Backup);
            this.Controls.Add(this.btn_StartBackup);
            this.Controls.Add(this.btn_BackupDir);
            this.Controls.Add(this.txt_BackupDir);
            this.Controls.Add(this.dgv_MediaList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BackupMedias";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "备份文件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BackupMedias_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_MediaList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Holds one row per found file. FileName and FilePath are bound to the grid's two columns by
    /// DataPropertyName, while only the copy uses FullPath and FileSize.
    /// </summary>
    public class MediaInfo
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FullPath { get; set; }
        public long FileSize { get; set; }
    }
}

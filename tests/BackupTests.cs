/*
 * Drives the backup window that the main window opens, using a card folder and a backup folder
 * made fresh in the temp directory for each test. The constructor opens the window through the
 * main window's backup button handler, offers the card folder as the only drive and points the
 * backup folder at the target. Dispose closes both windows and deletes both folders. Copy fills
 * the card with 8 MiB clips, starts the background copy, can act once the first file appears in
 * the target, and waits for the worker to finish, returning the message texts shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class BackupTests : IDisposable
    {
        private readonly string _Card = Path.Combine(Path.GetTempPath(), "vvp-card-" + Guid.NewGuid().ToString("N"));
        private readonly string _Target = Path.Combine(Path.GetTempPath(), "vvp-backup-" + Guid.NewGuid().ToString("N"));
        private readonly MainBoard _MainBoard = Ui.NewMainBoard();
        private BackupMedias _Backup;
        private int _Progress;

        public BackupTests()
        {
            Directory.CreateDirectory(Path.Combine(_Card, "CAMA", "sub"));
            Directory.CreateDirectory(Path.Combine(_Card, "CAMB"));
            Directory.CreateDirectory(_Target);
            // The window comes from the main window's handler so that _BackupMedias is set. The
            // card is the first and only item of cb_Driver, which the tests select as index 0.
            Priv.Call(_MainBoard, "vbtn_Backup_Click", _MainBoard, EventArgs.Empty);
            _Backup = Priv.Get<BackupMedias>(_MainBoard, "_BackupMedias");
            Priv.Get<ComboBox>(_Backup, "cb_Driver").Items.Add(_Card);
            Priv.Get<TextBox>(_Backup, "txt_BackupDir").Text = _Target;
        }

        public void Dispose()
        {
            _Backup.Close();
            Priv.Call(_MainBoard, "MainBoard_FormClosing", _MainBoard, null);
            _MainBoard.Dispose();
            Directory.Delete(_Card, true);
            Directory.Delete(_Target, true);
        }

        private List<MediaInfo> Refresh()
        {
            Priv.Call(_Backup, "btn_Refresh_Click", _Backup, EventArgs.Empty);
            // The tests can see null here before any drive has been selected.
            return (List<MediaInfo>)Priv.Get<DataGridView>(_Backup, "dgv_MediaList").DataSource;
        }

        private List<string> Copy(int files, Action whileCopying)
        {
            // Each clip is 8 << 20 = 8,388,608 bytes, named 0A.avi, 1A.avi and so on in CAMA; a
            // second call with the same count rewrites the same files.
            for (int i = 0; i < files; i++)
                File.WriteAllBytes(Path.Combine(_Card, "CAMA", i + "A.avi"), new byte[8 << 20]);
            Priv.Get<ComboBox>(_Backup, "cb_Driver").SelectedIndex = 0;
            BackgroundWorker worker = Priv.Get<BackgroundWorker>(_Backup, "backgroundWorker");
            ProgressBar bar = Priv.Get<ProgressBar>(_Backup, "progress4Backup");
            // Each call adds one more handler. Keeping the maximum bar value makes repeated
            // handlers harmless and records whether 100 was ever reached.
            worker.ProgressChanged += (s, e) => _Progress = Math.Max(_Progress, bar.Value);
            return Ui.AnswerMessageBoxes(DialogResult.OK, () =>
            {
                Priv.Call(_Backup, "btn_StartBackup_Click", _Backup, EventArgs.Empty);
                // The worker is inside DoWork once it has created its first file.
                if (whileCopying != null && SpinWait.SpinUntil(() => Directory.GetFiles(_Target, "*", SearchOption.AllDirectories).Length > 0, 5000))
                    whileCopying();
                // Copy returns only after the worker is no longer busy, so callers can inspect the
                // target at once.
                Assert.True(Ui.PumpUntil(() => !worker.IsBusy));
            });
        }

        [Fact]
        public void RefreshListsEveryPatternRecursively()
        {
            File.WriteAllText(Path.Combine(_Card, "CAMA", "sub", "0101A.avi"), "a");
            File.WriteAllText(Path.Combine(_Card, "CAMB", "0101B.mp4"), "b");
            File.WriteAllText(Path.Combine(_Card, "CAMB", "note.txt"), "c");
            Assert.Null(Refresh());
            Priv.Get<ComboBox>(_Backup, "cb_Driver").SelectedIndex = 0;
            List<MediaInfo> list = Refresh();
            // Only .avi and .mp4 are listed, from subfolders too, with CAMA before CAMB; FilePath
            // holds the folder, not the file.
            Assert.Equal(new[] { "0101A.avi", "0101B.mp4" }, list.Select(m => m.FileName));
            Assert.Equal(Path.Combine(_Card, "CAMA", "sub"), list[0].FilePath);
        }

        private int Copied()
        {
            // Counts only complete 8 MiB copies lying directly in CAMA, so partly written files
            // and the small twin in CAMA\sub are left out.
            return Directory.GetFiles(Path.Combine(_Target, "CAMA")).Count(f => new FileInfo(f).Length == 8 << 20);
        }

        [Fact]
        public void StartCopiesEveryFileIntoTheBackupFolder()
        {
            // A clip named like another one in a subfolder, held open by a reader that lets others
            // only read; another folder is chosen while the copy runs.
            string twin = Path.Combine(_Card, "CAMA", "sub", "0A.avi"), other = _Target + "-other";
            File.WriteAllText(twin, "twin");
            Directory.CreateDirectory(other);
            try
            {
                using (File.OpenRead(twin))
                    Assert.Equal(new[] { "backup completely！" }, Copy(3, () => Priv.Get<TextBox>(_Backup, "txt_BackupDir").Text = other));
                // The folder typed during the copy stays empty, so the destination is fixed when
                // Start is clicked.
                Assert.Empty(Directory.GetFileSystemEntries(other));
            }
            finally
            {
                Directory.Delete(other, true);
            }
            Assert.Equal(100, _Progress);
            Assert.Equal(3, Copied());
            // The twin shares its name with the first 8 MiB clip, yet it lands in CAMA\sub in the
            // target and does not overwrite that clip.
            Assert.Equal("twin", File.ReadAllText(Path.Combine(_Target, "CAMA", "sub", "0A.avi")));
        }

        [Fact]
        public void PauseInterruptsTheCopyAndStartWaitsForIt()
        {
            Button start = Priv.Get<Button>(_Backup, "btn_StartBackup");
            // Six clips leave time to click Pause during the copy; Start stays disabled until the
            // worker has stopped.
            Assert.Equal(new[] { "backup interrupted!" }, Copy(6, () =>
            {
                Priv.Call(_Backup, "btn_PauseBackup_Click", _Backup, EventArgs.Empty);
                Assert.False(start.Enabled);
            }));
            // After the interruption Start works again, and a second Copy rewrites the six clips
            // and finishes them all.
            Assert.True(start.Enabled && Copied() < 6);
            Assert.Equal(new[] { "backup completely！" }, Copy(6, null));
            Assert.Equal(6, Copied());
        }

        [Fact]
        public void AClipGoneFromTheCardInterruptsTheBackup()
        {
            string clip = Path.Combine(_Card, "CAMA", "0101A.avi");
            File.WriteAllText(clip, "a");
            Priv.Get<ComboBox>(_Backup, "cb_Driver").SelectedIndex = 0;
            // The clip is deleted after the drive is chosen but before Start. Copy(0, null) adds
            // no clips and waits for no file, and the copy is expected to report an interruption.
            File.Delete(clip);
            Assert.Equal(new[] { "backup interrupted!" }, Copy(0, null));
        }

        [Fact]
        public void ClosingTheWindowKeepsTheMainWindowUpdates()
        {
            _Backup.Close();
            // UISync.Execute is called from a thread other than the UI thread after the backup
            // window has closed; the label must still change within 2000 ms.
            new Thread(() => UISync.Execute(() => Priv.Get<Label>(_MainBoard, "lblTime").Text = "00:00:07")).Start();
            Assert.True(Ui.PumpUntil(() => Priv.Get<Label>(_MainBoard, "lblTime").Text == "00:00:07", 2000));
        }
    }
}

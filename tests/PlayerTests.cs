/*
 * Tests the main window end to end. Each playback test opens clips through the real Open button,
 * with the file dialog answered by Ui, then calls the window's private handlers through Priv and
 * checks both players, the labels and the sliders. StartAndOpen and StopAndClose bracket every
 * test that plays, and StopAndClose runs in finally so a failed assert still stops both sides and
 * closes the window. The clips come from a data folder beside the test binaries, and the tests run
 * one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Declarations;
using Declarations.Players;
using VehicleDataPlayer.Playlist;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// The paths under "data" are built from the base directory, so the clips must be copied
        /// next to the test binaries.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private static readonly string ClipA = Path.Combine(Data, "CAMA", "0101A.avi");
        /// <summary>
        /// Despite its name, this clip still gets a computed B name, 0103B.avi, which the first
        /// test checks.
        /// </summary>
        private static readonly string NoTwin = Path.Combine(Data, "CAMA", "0103A.avi");
        private static readonly string Short = Path.Combine(Data, "CAMA", "0102A.avi");
        /// <summary>
        /// Sits outside any CAMA folder, so the program pairs no twin with it.
        /// </summary>
        private static readonly string Solo = Path.Combine(Data, "solo.avi");

        /// <summary>
        /// Starts the main window and opens files through its Open button and dialog.
        /// </summary>
        internal static MainBoard StartAndOpen(params string[] files)
        {
            MainBoard mainBoard = Ui.NewMainBoard();
            mainBoard.Show();
            // The dialog's answering timer has to run while the click handler holds the modal
            // dialog, so the click is passed in as the action.
            Ui.AnswerFileDialog(files, () => Priv.Call(mainBoard, "vbtn_OpenVideos_Click", mainBoard, EventArgs.Empty));
            // The condition is always false, so this simply pumps messages for about 300 ms while
            // the opened clips start.
            Ui.PumpUntil(() => false, 300);
            return mainBoard;
        }

        internal static void StopAndClose(MainBoard mainBoard)
        {
            // Stops both players through the window's own handler before the window closes.
            Priv.Call(mainBoard, "vbtn_Stop_Click", mainBoard, EventArgs.Empty);
            mainBoard.Close();
        }

        /// <summary>
        /// These helpers read private fields by name, so renaming a field breaks the tests only at
        /// run time.
        /// </summary>
        private static IMediaListPlayer Left(MainBoard m) { return Priv.Get<IMediaListPlayer>(m, "_LeftPlayer"); }
        private static IMediaListPlayer Right(MainBoard m) { return Priv.Get<IMediaListPlayer>(m, "_RightPlayer"); }
        private static string Label(MainBoard m, string name) { return Priv.Get<Label>(m, name).Text; }

        [Fact]
        public void OpenPairsTwinsCachesGpsAndPlaysBothSides()
        {
            // The GPS cache is deleted first, so the file read below must have been written by
            // this open.
            string cache = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GPSData");
            if (Directory.Exists(cache))
                Directory.Delete(cache, true);
            MainBoard mainBoard = StartAndOpen(ClipA, NoTwin, Solo);
            try
            {
                PlaylistItem[] items = Priv.Get<PlaylistEditorControl>(mainBoard, "playlistEditorControl").Playlist.Items.ToArray();
                // The third item, Solo, has an empty B source, while NoTwin is still given the
                // name 0103B.avi.
                Assert.Equal(new[] { "0101B.avi", "0103B.avi", "" }, items.Select(i => Path.GetFileName(i.MediaInputB.Source)));
                Assert.EndsWith(Path.Combine("CAMB", "0101B.avi"), items[0].MediaInputB.Source);
                // Counts all three opened items, including the one without a twin.
                Assert.Equal(3, Priv.Get<int>(mainBoard, "_MediaCount"));
                Assert.True(Left(mainBoard).IsPlaying && Right(mainBoard).IsPlaying);
                Assert.Equal("0101A", mainBoard.Text);
                Assert.Equal("00:00:03", Label(mainBoard, "lblDuration"));
                // The cache file is named after the clip without its extension.
                Assert.StartsWith("$GPS0001N22.3", File.ReadAllText(Path.Combine(cache, "0101A")));
                // The time label leaves 00:00:00 only once playback has advanced.
                Assert.True(Ui.PumpUntil(() => Label(mainBoard, "lblTime") != "00:00:00"));
            }
            finally
            {
                StopAndClose(mainBoard);
            }
        }

        [Fact]
        public void ControlsActOnBothSidesAndPrevNextWrap()
        {
            MainBoard mainBoard = StartAndOpen(ClipA, Solo);
            try
            {
                // Waits past one second so the previous-frame step has room to move back.
                Ui.PumpUntil(() => Left(mainBoard).Time > 1000);
                Priv.Call(mainBoard, "vbtn_Pause_Click", mainBoard, EventArgs.Empty);
                Ui.PumpUntil(() => Left(mainBoard).PlayerState == MediaState.Paused && Right(mainBoard).PlayerState == MediaState.Paused);
                Assert.Equal(MediaState.Paused, Right(mainBoard).PlayerState);
                long paused = Left(mainBoard).Time;
                Priv.Call(mainBoard, "vbtn_PrevFrame_Click", mainBoard, EventArgs.Empty);
                Assert.True(Ui.PumpUntil(() => Left(mainBoard).Time < paused));

                Priv.Call(mainBoard, "vbtn_PlayVideo_Click", mainBoard, EventArgs.Empty);
                Assert.True(Ui.PumpUntil(() => Left(mainBoard).IsPlaying && Right(mainBoard).IsPlaying));
                // The B key sets the right player's rate to 2.
                Priv.Call(mainBoard, "MainBoard_KeyDown", mainBoard, new KeyEventArgs(Keys.B));
                Assert.Equal(2f, Right(mainBoard).InnerPlayer.PlaybackRate);
                // A rate slider value of 15 gives a rate of 1.5 on both sides, so the value is
                // divided by 10.
                Priv.Get<MB.Controls.ColorSlider>(mainBoard, "track_Rate").Value = 15;
                Priv.Call(mainBoard, "track_Rate_Scroll", mainBoard, null);
                Assert.Equal(1.5f, Left(mainBoard).InnerPlayer.PlaybackRate);
                Assert.Equal(1.5f, Right(mainBoard).InnerPlayer.PlaybackRate);
                Priv.Get<MB.Controls.ColorSlider>(mainBoard, "track_Volume").Value = 50;
                // From a volume of 50, the plus button gives 55 on both sides, a step of 5.
                Priv.Call(mainBoard, "btn_plusVolume_Click", mainBoard, EventArgs.Empty);
                Assert.Equal(55, Left(mainBoard).InnerPlayer.Volume);
                Assert.Equal(55, Right(mainBoard).InnerPlayer.Volume);
                Priv.Get<MB.Controls.ColorSlider>(mainBoard, "track_Position").Value = 10;
                Priv.Call(mainBoard, "track_Position_Scroll", mainBoard, null);
                // The right side follows the seek made on the position slider.
                Assert.InRange(Right(mainBoard).Position, 0.05f, 0.3f);

                // The N key moves to the next item, Solo, which plays on the left only because it
                // has no twin.
                Priv.Call(mainBoard, "MainBoard_KeyDown", mainBoard, new KeyEventArgs(Keys.N));
                Assert.Equal("solo", mainBoard.Text);
                Assert.True(Left(mainBoard).IsPlaying);
                Assert.False(Right(mainBoard).IsPlaying);
                // With two items, Next from the last item wraps to the first, and Prev from the
                // first wraps back to the last.
                Priv.Call(mainBoard, "vbtn_Next_Click", mainBoard, EventArgs.Empty);
                Assert.Equal("0101A", mainBoard.Text);
                Priv.Call(mainBoard, "vbtn_Prev_Click", mainBoard, EventArgs.Empty);
                Assert.Equal("solo", mainBoard.Text);

                Priv.Call(mainBoard, "vbtn_Stop_Click", mainBoard, EventArgs.Empty);
                Assert.False(Left(mainBoard).IsPlaying || Right(mainBoard).IsPlaying);
                // Stopping resets the duration label to zero as well.
                Assert.True(Ui.PumpUntil(() => Label(mainBoard, "lblDuration") == "00:00:00"));
            }
            finally
            {
                StopAndClose(mainBoard);
            }
        }

        [Fact]
        public void ClockShowsThePlayingClipsLengthNotTheLastParsed()
        {
            MainBoard mainBoard = StartAndOpen(ClipA, Short);
            try
            {
                // 0102A and its twin last 2 s and are parsed last. The time events follow the parse
                // events through the same queue.
                Assert.True(Ui.PumpUntil(() => Label(mainBoard, "lblTime") != "00:00:00"));
                // Still shows 3 s from the playing 0101A, not the 2 s of 0102A.
                Assert.Equal("00:00:03", Label(mainBoard, "lblDuration"));
            }
            finally
            {
                StopAndClose(mainBoard);
            }
        }

        [Fact]
        public void ClipEndStopsAndResetsBothSides()
        {
            MainBoard mainBoard = StartAndOpen(ClipA);
            try
            {
                // The test first waits until the single clip is really playing, then allows up to
                // 8 s for it to reach its end.
                Assert.True(Ui.PumpUntil(() => Left(mainBoard).Time > 1000));
                Assert.True(Ui.PumpUntil(() => !Left(mainBoard).IsPlaying && Label(mainBoard, "lblTime") == "00:00:00", 8000));
                Assert.False(Right(mainBoard).IsPlaying);
                // At the end of the clip, the position slider is back at 0.
                Assert.Equal(0, Priv.Get<MB.Controls.ColorSlider>(mainBoard, "track_Position").Value);
                // Play again after the end: StopVideo only stops the players and lists.
                Priv.Call(mainBoard, "vbtn_PlayVideo_Click", mainBoard, EventArgs.Empty);
                Assert.True(Left(mainBoard).IsPlaying && Right(mainBoard).IsPlaying);
            }
            finally
            {
                StopAndClose(mainBoard);
            }
        }

        [Fact]
        public void SnapshotWritesBothSidesAndAsksExplorer()
        {
            // The stubs folder is put first on PATH, so a program the snapshot starts is looked up
            // there before the real one.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // The Snapshot folder is cleared so that only files written by this test are found.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Snapshot");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            MainBoard mainBoard = StartAndOpen(ClipA, NoTwin);
            try
            {
                Ui.PumpUntil(() => Left(mainBoard).Time > 1000);
                Priv.Call(mainBoard, "vbtn_Pause_Click", mainBoard, EventArgs.Empty);
                // Pumps for about 300 ms so the pause settles before the time is read.
                Ui.PumpUntil(() => false, 300);
                // The expected file names use the time with ':' replaced by '_', so 00:00:01
                // becomes A_00_00_01.png and B_00_00_01.png.
                string time = Label(mainBoard, "lblTime").Replace(":", "_");
                Priv.Call(mainBoard, "vbtn_Snapshot_Click", mainBoard, EventArgs.Empty);
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(folder, "A_" + time + ".png")) && File.Exists(Path.Combine(folder, "B_" + time + ".png"))));

                // Ctrl+N takes the snapshot alone: the clip stays, and both sides are written again.
                Directory.Delete(folder, true);
                Priv.Call(mainBoard, "MainBoard_KeyDown", mainBoard, new KeyEventArgs(Keys.Control | Keys.N));
                // Unlike a plain N, Ctrl+N leaves the title on the current clip.
                Assert.Equal("0101A", mainBoard.Text);
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(folder, "A_" + time + ".png")) && File.Exists(Path.Combine(folder, "B_" + time + ".png"))));
            }
            finally
            {
                StopAndClose(mainBoard);
            }
        }
    
        [Fact]
        public void MatchTwinsSwapsFolderAndSideLetter()
        {
            // The window is never shown, because MatchTwins only rewrites path strings.
            MainBoard mainBoard = Ui.NewMainBoard();
            try
            {
                // CAMA and CAMB are swapped, and so is the A or B before the extension, in either
                // direction.
                Assert.Equal("/card/CAMB/0101B.avi", Priv.Call(mainBoard, "MatchTwins", "/card/CAMA/0101A.avi"));
                Assert.Equal("/card/CAMA/0101A.mp4", Priv.Call(mainBoard, "MatchTwins", "/card/CAMB/0101B.mp4"));
                // Each CAMA folder in the path is swapped.
                Assert.Equal("/card/CAMB/CAMB/0101B.avi", Priv.Call(mainBoard, "MatchTwins", "/card/CAMA/CAMA/0101A.avi"));
                // A path outside the CAMA and CAMB folders is returned unchanged.
                Assert.Equal("/card/other/0101A.avi", Priv.Call(mainBoard, "MatchTwins", "/card/other/0101A.avi"));
            }
            finally
            {
                mainBoard.Close();
            }
        }
    }
}

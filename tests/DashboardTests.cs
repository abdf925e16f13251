/*
 * Exercises the main window's dashboard: GPS records parsed from a clip, the gauges and chart that
 * follow playback, the static byte search, and the menu and full-screen layouts. The first test
 * plays a sample clip from the data folder and expects one record per second, keyed by ticks. The
 * second feeds ParseGPSData strings of $GPS records followed by $G_sensor fragments. The last
 * checks panel positions in pixels, both in the window and in full screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Declarations.Media;
using Declarations.Players;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class DashboardTests
    {
        private static readonly string ClipA = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "CAMA", "0101A.avi");

        [Fact]
        public void GaugesAndChartFollowTheClipPauseFreezesStopRests()
        {
            MainBoard mainBoard = PlayerTests.StartAndOpen(ClipA);
            try
            {
                DashboardControl dashboard = Priv.Get<DashboardControl>(mainBoard, "dashboard");
                // Three records over a 3 s clip, read back from the GPS cache, one a second.
                Dictionary<long, DashboardObject> spread = Priv.Get<Dictionary<long, DashboardObject>>(mainBoard, "_GPSDatas");
                // Keys are ticks: 0, 10,000,000 and 20,000,000 for seconds 0, 1 and 2.
                Assert.Equal(new long[] { 0, TimeSpan.TicksPerSecond, 2 * TimeSpan.TicksPerSecond }, spread.Keys);
                Assert.Equal(36f, spread[2 * TimeSpan.TicksPerSecond].Speed);
                Assert.Equal(22.5, spread[0].Latitude, 6);
                // The index is the number of whole seconds in the millisecond time: 2999 ms gives
                // 2 and 3000 ms gives 3.
                Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 0L, 1000L, 2999L, 3000L }.Select(t => (int)Priv.Call(mainBoard, "FindDataIndexByNewTime", t)));

                Assert.True(Ui.PumpUntil(() => dashboard.Gauges.Data == spread[TimeSpan.TicksPerSecond] && dashboard.Chart.PointCount == 2));
                Priv.Call(mainBoard, "vbtn_Pause_Click", mainBoard, EventArgs.Empty);
                // While paused, RefreshDashboard at 2500 ms still moves the gauges to the 2 s
                // record, but the chart keeps two points.
                Priv.Call(mainBoard, "RefreshDashboard", 2500L);
                Assert.Same(spread[2 * TimeSpan.TicksPerSecond], dashboard.Gauges.Data);
                Assert.Equal(2, dashboard.Chart.PointCount);
                Priv.Call(mainBoard, "vbtn_Stop_Click", mainBoard, EventArgs.Empty);
                // Stop empties both the gauges and the chart.
                Assert.True(Ui.PumpUntil(() => dashboard.Gauges.Data == null && dashboard.Chart.PointCount == 0));
            }
            finally
            {
                PlayerTests.StopAndClose(mainBoard);
            }
        }

        [Fact]
        public void ParseKeepsStandingCarsHeadingAndToleratesShortBlocks()
        {
            MainBoard mainBoard = Ui.NewMainBoard();
            try
            {
                Priv.Get<IMediaList>(mainBoard, "_LeftMedia").Add(null);
                List<DashboardObject> list = (List<DashboardObject>)Priv.Call(mainBoard, "ParseGPSData",
                    "$GPS0001N22.300000E113.560000V000$GPS0002N22.300000E113.560000V000$GPS0003N22.310000E113.550000V036$G_sensorX001Y002Z003$G_sensorX004Y005Z006$G_sensorX007Y008Z009");
                // Angles are rounded to whole degrees. The first two records stand still at the
                // same place with speed 000, and only the third one moves.
                Assert.Equal(new[] { 79, 0, 315 }, list.Select(d => (int)Math.Round(d.Angle)));
                // The n-th G_sensor fragment gives the sensor values of the n-th record, so Z003,
                // Z006 and Z009 become 3, 6 and 9.
                Assert.Equal(new[] { 3f, 6f, 9f }, list.Select(d => d.GSensorZ));
                // Coordinates are degrees, with minutes after the point: E113.560000 is 113 +
                // 56/60 = 113.933333, just as N22.300000 is 22 + 30/60 = 22.5.
                Assert.Equal(113.933333, list[0].Longitude, 6);

                // Fewer sensor fragments than records: no sensor values at all.
                list = (List<DashboardObject>)Priv.Call(mainBoard, "ParseGPSData", "$GPS0001N22.3E113.5V010$GPS0002N22.4E113.5V011$G_sensorX001Y002Z003");
                Assert.Equal(new[] { 0f, 0f }, list.Select(d => d.GSensorX));
                // A cut fragment stops the sensor values there; the records stay.
                list = (List<DashboardObject>)Priv.Call(mainBoard, "ParseGPSData", "$GPS0001N22.3E113.5V010$GPS0002N22.4E113.5V011$G_sensorX001Y002Z003$G_sensorX4");
                // There are two fragments for two records, the second cut after X4: the first
                // record keeps X = 1 and the second gets 0.
                Assert.Equal(new[] { 1f, 0f }, list.Select(d => d.GSensorX));
                Assert.Empty((List<DashboardObject>)Priv.Call(mainBoard, "ParseGPSData", "$G_sensorX001Y002Z003"));
            }
            finally
            {
                mainBoard.Close();
            }
        }

        [Fact]
        public void SearchFindsTheKeyOnlyWithinTheArray()
        {
            byte[] text = Encoding.UTF8.GetBytes("ab$GPS00cd$GPS00");
            byte[] key = Encoding.UTF8.GetBytes("$GPS00");
            // Search returns the first index at or after the start where the whole key matches, so
            // searching from 3 finds the next match at 10.
            Assert.Equal(2, MainBoard.Search(text, 0, key));
            Assert.Equal(10, MainBoard.Search(text, 3, key));
            // From 11 a full six-byte key no longer fits, and a key longer than the text is never
            // found.
            Assert.Equal(-1, MainBoard.Search(text, 11, key));
            Assert.Equal(-1, MainBoard.Search(text, text.Length, key));
            Assert.Equal(-1, MainBoard.Search(key, 0, text));
        }

        [Fact]
        public void MenusLayTheDashboardAndScreensOutInTheWindowAndInFullScreen()
        {
            MainBoard mainBoard = Ui.NewMainBoard();
            mainBoard.Show();
            try
            {
                DashboardControl dashboard = Priv.Get<DashboardControl>(mainBoard, "dashboard");
                Panel left = Priv.Get<Panel>(mainBoard, "pl_LeftVideo"), right = Priv.Get<Panel>(mainBoard, "pl_RightVideo");
                // Escape in the window stays in the window; the menu's shortcut Alt+C closes the dashboard.
                Priv.Call(mainBoard, "ProcessCmdKey", Message.Create(mainBoard.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero), Keys.Escape);
                Assert.False(Priv.Get<bool>(mainBoard, "_IsFullScreen"));
                Assert.True((bool)Priv.Call(mainBoard, "ProcessCmdKey", Message.Create(mainBoard.Handle, 0x104, (IntPtr)Keys.C, IntPtr.Zero), Keys.Alt | Keys.C));
                Assert.False(dashboard.Visible);
                Priv.Call(mainBoard, "menu_Gauges_Click", mainBoard, EventArgs.Empty);
                Assert.True(dashboard.Gauges.Visible && !dashboard.Chart.Visible && dashboard.Gauges.Width == mainBoard.Width);
                Priv.Call(mainBoard, "menu_GaugesChart_Click", mainBoard, EventArgs.Empty);
                // With both parts shown, the chart starts at x = 457, the same x as the right
                // video panel in the window.
                Assert.Equal(new Point(457, 0), dashboard.Chart.Location);
                Priv.Call(mainBoard, "menu_LeftScreen_Click", mainBoard, EventArgs.Empty);
                Assert.True(!right.Visible && left.Location == new Point(232, 47));
                Priv.Call(mainBoard, "menu_DoubleScreen_Click", mainBoard, EventArgs.Empty);

                Rectangle screen = Screen.GetBounds(mainBoard);
                int controls = Priv.Get<Panel>(mainBoard, "pl_Controls").Height;
                mainBoard.FullScreen();
                Assert.False(dashboard.Visible);
                // In full screen the two panels share the screen width less 6 pixels and fill the
                // height above the controls; a 1920-pixel-wide screen gives each panel (1920 - 6)
                // / 2 = 957 pixels.
                Assert.Equal(new Size((screen.Width - 6) / 2, screen.Height - controls), right.Size);
                Priv.Call(mainBoard, "menu_GaugesChart_Click", mainBoard, EventArgs.Empty);
                Assert.True(dashboard.Visible);
                // Showing the dashboard in full screen shortens the videos by its height plus 2
                // and places it right under them; closing it gives that height back.
                Assert.Equal(screen.Height - controls - dashboard.Height - 2, left.Height);
                Assert.Equal(new Point(0, left.Height), dashboard.Location);
                Priv.Call(mainBoard, "menu_CloseDashboard_Click", mainBoard, EventArgs.Empty);
                Assert.Equal(screen.Height - controls, left.Height);
                // Gauges or Chart alone show the closed dashboard again, under the videos.
                Priv.Call(mainBoard, "menu_Gauges_Click", mainBoard, EventArgs.Empty);
                Assert.True(dashboard.Gauges.Visible && !dashboard.Chart.Visible && dashboard.Location == new Point(0, left.Height));
                Priv.Call(mainBoard, "menu_Chart_Click", mainBoard, EventArgs.Empty);
                Assert.True(dashboard.Chart.Visible && !dashboard.Gauges.Visible && dashboard.Chart.Location.X == 0);

                Priv.Call(mainBoard, "MainBoard_DoubleClick", mainBoard, EventArgs.Empty);
                // A double-click restores the window layout, with the dashboard at (0, 354) and
                // the right panel back at 457, 47 with a size of 448 x 298.
                Assert.True(dashboard.Visible && dashboard.Location == new Point(0, 354));
                Assert.Equal(new Rectangle(457, 47, 448, 298), right.Bounds);
                Priv.Call(mainBoard, "menu_CloseDashboard_Click", mainBoard, EventArgs.Empty);
                Priv.Call(mainBoard, "menu_Gauges_Click", mainBoard, EventArgs.Empty);
                Assert.True(dashboard.Visible && dashboard.Gauges.Visible);
            }
            finally
            {
                mainBoard.Close();
            }
        }
    }
}

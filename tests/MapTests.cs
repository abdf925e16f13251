/*
 * Checks the map window: the main window hands it the GPS record for the play time, and the window
 * paints and clears its track. The first test fills _GPSDatas by hand instead of playing a clip.
 * The second paints pl_Map into a white bitmap to see whether anything was drawn at its centre.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        [Fact]
        public void MainBoardHandsTheRecordOfThePlayTimeToTheMap()
        {
            using (MainBoard mainBoard = Ui.NewMainBoard())
            {
                DashboardObject first = new DashboardObject { Latitude = 22.5, Longitude = 113.9, Speed = 40 };
                DashboardObject second = new DashboardObject { Latitude = 22.501, Longitude = 113.901, Speed = 45.5f };
                Dictionary<long, DashboardObject> records = Priv.Get<Dictionary<long, DashboardObject>>(mainBoard, "_GPSDatas");
                records.Add(0, first);
                records.Add(TimeSpan.FromSeconds(1).Ticks, second);
                Priv.Set(mainBoard, "_TotalTimeSpan", TimeSpan.FromSeconds(2));

                Priv.Call(mainBoard, "vbtn_GoogleMap_Click", mainBoard, EventArgs.Empty);
                // 1500 ms falls in the second whole second, so the 1 s record is shown. The map
                // was opened just before, so its track holds only this record.
                Priv.Call(mainBoard, "RefreshDashboard", 1500L);

                GoogleMapWin map = Priv.Get<GoogleMapWin>(mainBoard, "_GoogleWin");
                Assert.True(map.Visible);
                Assert.Equal(new[] { second }, Priv.Get<List<DashboardObject>>(map, "_Track"));
                // The speed keeps its decimal and is followed by km/h.
                Assert.Equal("45.5 km/h", Priv.Get<Label>(map, "lbl_SpeedValue").Text);
                map.Close();
            }
        }

        [Fact]
        public void OnePointIsDrawnInTheMiddleAndClearDataEmptiesTheMap()
        {
            using (GoogleMapWin map = new GoogleMapWin())
            {
                Panel panel = Priv.Get<Panel>(map, "pl_Map");
                map.DisplayData(new DashboardObject { Latitude = 22.5, Longitude = 113.9, Speed = 40, Angle = 90 });
                Assert.NotEqual(Color.White.ToArgb(), Paint(map, panel).GetPixel(panel.Width / 2, panel.Height / 2).ToArgb());

                map.ClearData();

                Assert.Empty(Priv.Get<List<DashboardObject>>(map, "_Track"));
                Assert.Equal("", Priv.Get<Label>(map, "lbl_LatitudeValue").Text);
                // After ClearData the centre pixel stays white and the latitude label is empty.
                Assert.Equal(Color.White.ToArgb(), Paint(map, panel).GetPixel(panel.Width / 2, panel.Height / 2).ToArgb());
            }
        }

        private static Bitmap Paint(GoogleMapWin map, Panel panel)
        {
            // The paint handler is called directly on a bitmap cleared to white, so the map window
            // need not be shown; any non-white centre pixel means something was drawn.
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                Priv.Call(map, "pl_Map_Paint", panel, new PaintEventArgs(graphics, panel.ClientRectangle));
            }
            return bitmap;
        }
    }
}

// Google's map service cannot be reached from the machines this player runs on, so no map tiles
// are loaded: the track is drawn on a blank background, scaled to the points shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// Shows the clip's track as a line, the current position with an arrow for its heading, and
    /// the current latitude, longitude and speed. MainBoard hands it each record shown
    /// (DisplayData) and clears it for a new clip (ClearData).
    /// </summary>
    public class GoogleMapWin : Form
    {
        private Label lbl_Latitude;
        private Label lbl_LatitudeValue;
        private Label lbl_Longitude;
        private Label lbl_LongitudeValue;
        private Label lbl_Speed;
        private Label lbl_SpeedValue;
        private MapPanel pl_Map;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds every record handed to DisplayData since the last ClearData, in order; the last
        /// one gives the current position and heading.
        /// </summary>
        private List<DashboardObject> _Track = new List<DashboardObject>();

        public GoogleMapWin()
        {
            InitializeComponent();

            //set the languages.
            SetLanguages();
        }

        /// <summary>
        /// Appends even a record already in the track, so the same record handed twice adds a
        /// second point; data must not be null.
        /// </summary>
        public void DisplayData(DashboardObject data)
        {
            _Track.Add(data);
            lbl_LatitudeValue.Text = data.Latitude.ToString("0.000000");
            lbl_LongitudeValue.Text = data.Longitude.ToString("0.000000");
            lbl_SpeedValue.Text = data.Speed.ToString("0.0") + " km/h";
            pl_Map.Invalidate();
        }

        /// <summary>
        /// Empties the track and the value labels for a new clip, so the next repaint draws
        /// nothing.
        /// </summary>
        public void ClearData()
        {
            _Track.Clear();
            lbl_LatitudeValue.Text = lbl_LongitudeValue.Text = lbl_SpeedValue.Text = "";
            pl_Map.Invalidate();
        }

        /// <summary>
        /// Fits the whole track into the panel on every paint, so earlier points shift as the track
        /// grows.
        /// </summary>
        private void pl_Map_Paint(object sender, PaintEventArgs e)
        {
            // Returning on an empty track also keeps points[points.Length - 1] below from indexing
            // an empty array.
            if (_Track.Count == 0) return;
            double minLat = double.MaxValue, maxLat = double.MinValue, minLon = double.MaxValue, maxLon = double.MinValue;
            foreach (DashboardObject data in _Track)
            {
                minLat = Math.Min(minLat, data.Latitude); maxLat = Math.Max(maxLat, data.Latitude);
                minLon = Math.Min(minLon, data.Longitude); maxLon = Math.Max(maxLon, data.Longitude);
            }
            // A degree of longitude is cos(latitude) times as long as a degree of latitude, and
            // both axes share one scale. A single point (no span) is drawn in the middle.
            double lonFactor = Math.Cos((minLat + maxLat) / 2 * Math.PI / 180);
            // At latitude 60 lonFactor is 0.5, so a track 0.01° wide in longitude and 0.01° tall
            // in latitude has span max(0.005, 0.01) = 0.01.
            double span = Math.Max((maxLon - minLon) * lonFactor, maxLat - minLat);
            const int margin = 20;
            // The larger span fills the panel's shorter side less both margins: on a 464×396
            // panel, 356 pixels over 0.01° gives 35600 pixels per degree.
            double scale = span > 0 ? (Math.Min(pl_Map.Width, pl_Map.Height) - 2 * margin) / span : 0;
            PointF[] points = new PointF[_Track.Count];
            for (int i = 0; i < _Track.Count; i++)
            {
                // Points are placed around the panel's centre, and y is subtracted because screen
                // y grows downward; in the example above, the northernmost point lands at 198 −
                // 0.005 × 35600 = 20, exactly on the margin.
                points[i] = new PointF(
                    (float)(pl_Map.Width / 2 + ((_Track[i].Longitude - (minLon + maxLon) / 2) * lonFactor * scale)),
                    (float)(pl_Map.Height / 2 - ((_Track[i].Latitude - (minLat + maxLat) / 2) * scale)));
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // DrawLines needs at least two points, so a lone record shows only the arrow.
            if (points.Length > 1)
                using (Pen pen = new Pen(Color.RoyalBlue, 3))
                    e.Graphics.DrawLines(pen, points);
            // The arrow points up (north) and is turned clockwise by the heading.
            e.Graphics.TranslateTransform(points[points.Length - 1].X, points[points.Length - 1].Y);
            // A positive RotateTransform angle turns clockwise on screen, matching a heading
            // measured clockwise from north.
            e.Graphics.RotateTransform(_Track[_Track.Count - 1].Angle);
            e.Graphics.FillPolygon(Brushes.Red, new PointF[] { new PointF(0, -12), new PointF(8, 10), new PointF(0, 5), new PointF(-8, 10) });
            // Removes the translation and rotation so that nothing painted later with this
            // Graphics is moved.
            e.Graphics.ResetTransform();
        }

        #region languages

        /// <summary>
        /// Reads the title and the three caption labels from the GoogleMapWin section; DisplayData
        /// fills the value labels.
        /// </summary>
        public void SetLanguages()
        {
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", Program.GetSelectedIniFile()), "GoogleMapWin");
            this.Text = m_Lang.ReadValue("googleMapWinTitle");
            lbl_Latitude.Text = m_Lang.ReadValue("lbl_Latitude");
            lbl_Longitude.Text = m_Lang.ReadValue("lbl_Longitude");
            lbl_Speed.Text = m_Lang.ReadValue("lbl_Speed");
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
            this.lbl_Latitude = new System.Windows.Forms.Label();
            this.lbl_LatitudeValue = new System.Windows.Forms.Label();
            this.lbl_Longitude = new System.Windows.Forms.Label();
            this.lbl_LongitudeValue = new System.Windows.Forms.Label();
            this.lbl_Speed = new System.Windows.Forms.Label();
            this.lbl_SpeedValue = new System.Windows.Forms.Label();
            this.pl_Map = new VehicleVideoPlayer.MapPanel();
            this.SuspendLayout();
            // 
            // lbl_Latitude
            // 
            this.lbl_Latitude.Location = new System.Drawing.Point(8, 12);
            this.lbl_Latitude.Name = "lbl_Latitude";
            this.lbl_Latitude.Size = new System.Drawing.Size(64, 16);
            this.lbl_Latitude.TabIndex = 0;
            // 
            // lbl_LatitudeValue
            // 
            this.lbl_LatitudeValue.Location = new System.Drawing.Point(72, 12);
            this.lbl_LatitudeValue.Name = "lbl_LatitudeValue";
            this.lbl_LatitudeValue.Size = new System.Drawing.Size(88, 16);
            this.lbl_LatitudeValue.TabIndex = 1;
            // 
            // lbl_Longitude
            // 
            this.lbl_Longitude.Location = new System.Drawing.Point(164, 12);
            this.lbl_Longitude.Name = "lbl_Longitude";
            this.lbl_Longitude.Size = new System.Drawing.Size(64, 16);
            this.lbl_Longitude.TabIndex = 2;
            // 
            // lbl_LongitudeValue
            // 
            this.lbl_LongitudeValue.Location = new System.Drawing.Point(228, 12);
            this.lbl_LongitudeValue.Name = "lbl_LongitudeValue";
            this.lbl_LongitudeValue.Size = new System.Drawing.Size(88, 16);
            this.lbl_LongitudeValue.TabIndex = 3;
            // 
            // lbl_Speed
            // 
            this.lbl_Speed.Location = new System.Drawing.Point(320, 12);
            this.lbl_Speed.Name = "lbl_Speed";
            this.lbl_Speed.Size = new System.Drawing.Size(64, 16);
            this.lbl_Speed.TabIndex = 4;
            // 
            // lbl_SpeedValue
            // 
            this.lbl_SpeedValue.Location = new System.Drawing.Point(384, 12);
            this.lbl_SpeedValue.Name = "lbl_SpeedValue";
            this.lbl_SpeedValue.Size = new System.Drawing.Size(88, 16);
            this.lbl_SpeedValue.TabIndex = 5;
            // 
            // pl_Map
            // 
            this.pl_Map.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_Map.BackColor = System.Drawing.Color.White;
            this.pl_Map.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pl_Map.Location = new System.Drawing.Point(8, 36);
            this.pl_Map.Name = "pl_Map";
            this.pl_Map.Size = new System.Drawing.Size(464, 396);
            this.pl_Map.TabIndex = 6;
            this.pl_Map.Paint += new System.Windows.Forms.PaintEventHandler(this.pl_Map_Paint);
            // 
            // GoogleMapWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 440);
            this.Controls.Add(this.pl_Map);
            this.Controls.Add(this.lbl_SpeedValue);
            this.Controls.Add(this.lbl_Speed);
            this.Controls.Add(this.lbl_LongitudeValue);
            this.Controls.Add(this.lbl_Longitude);
            this.Controls.Add(this.lbl_LatitudeValue);
            this.Controls.Add(this.lbl_Latitude);
            this.Name = "GoogleMapWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "地图";
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// A panel that paints through a buffer, so the map does not flicker as it is redrawn.
    /// </summary>
    public class MapPanel : Panel
    {
        public MapPanel()
        {
            DoubleBuffered = true;
            // The scale depends on the panel's size, so the whole panel must repaint on resize,
            // not only the newly exposed part.
            ResizeRedraw = true;
        }
    }
}

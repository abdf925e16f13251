using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

namespace VehicleVideoPlayer
{
    /// <summary>
    /// The dashboard under the videos: the gauges and the chart of the record shown at each moment
    /// of the clip. MainBoard lays the two parts out and hands them each record.
    /// </summary>
    public class DashboardControl : UserControl
    {
        private DashboardGauges dashboardGauges;
        private DashboardChart dashboardChart;

        public DashboardControl()
        {
            InitializeComponent();

            //set the languages.
            SetLanguages();
        }

        public DashboardGauges Gauges
        {
            get { return dashboardGauges; }
        }

        public DashboardChart Chart
        {
            get { return dashboardChart; }
        }

        #region languages

        public void SetLanguages()
        {
            Implementation.IniFile m_Lang = new Implementation.IniFile(Path.Combine("Globalization", Program.GetSelectedIniFile()), "DashboardControl");
            dashboardGauges.SpeedText = m_Lang.ReadValue("Speed");
            dashboardGauges.HeadingText = m_Lang.ReadValue("Heading");
            dashboardGauges.GSensorText = m_Lang.ReadValue("GSensor");
            dashboardChart.SetTexts(m_Lang.ReadValue("Records"), m_Lang.ReadValue("Speed"), m_Lang.ReadValue("GSensor"));
        }

        #endregion

        #region windows generated code

        private void InitializeComponent()
        {
            this.dashboardGauges = new VehicleVideoPlayer.DashboardGauges();
            this.dashboardChart = new VehicleVideoPlayer.DashboardChart();
            this.SuspendLayout();
            // 
            // dashboardGauges
            // 
            this.dashboardGauges.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(54)))), ((int)(((byte)(72)))));
            this.dashboardGauges.ForeColor = System.Drawing.Color.White;
            this.dashboardGauges.Location = new System.Drawing.Point(0, 0);
            this.dashboardGauges.Name = "dashboardGauges";
            this.dashboardGauges.Size = new System.Drawing.Size(448, 198);
            this.dashboardGauges.TabIndex = 0;
            // 
            // dashboardChart
            // 
            this.dashboardChart.Location = new System.Drawing.Point(457, 0);
            this.dashboardChart.Name = "dashboardChart";
            this.dashboardChart.Size = new System.Drawing.Size(448, 198);
            this.dashboardChart.TabIndex = 1;
            // 
            // DashboardControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.dashboardChart);
            this.Controls.Add(this.dashboardGauges);
            this.Name = "DashboardControl";
            this.Size = new System.Drawing.Size(912, 198);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// A part of the dashboard. Stopped, it is at rest (empty) until the next record; paused, it
    /// keeps what it shows and takes no record until it is started again.
    /// </summary>
    public abstract class DashboardPart : UserControl
    {
        private bool _IsPaused;

        public void StartProcess()
        {
            _IsPaused = false;
        }

        public void PauseProcess()
        {
            _IsPaused = true;
        }

        /// <summary>
        /// MainBoard also stops the chart from the player's thread when a clip ends.
        /// </summary>
        public void StopProcess()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(StopProcess));
                return;
            }
            _IsPaused = false;
            Clear();
        }

        public void DisplayData(DashboardObject data)
        {
            if (!_IsPaused)
                ShowData(data);
        }

        protected abstract void Clear();

        protected abstract void ShowData(DashboardObject data);
    }

    /// <summary>
    /// The current record on gauges: the speed on a dial in km/h, the heading on a compass and the
    /// three G-sensor values. At rest it shows no record.
    /// </summary>
    public class DashboardGauges : DashboardPart
    {
        private const float MaxSpeed = 200;
        private const float MaxGSensor = 999;
        private DashboardObject _Data;

        public DashboardGauges()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public string SpeedText { get; set; }
        public string HeadingText { get; set; }
        public string GSensorText { get; set; }

        /// <summary>
        /// The record shown, or null at rest.
        /// </summary>
        public DashboardObject Data
        {
            get { return _Data; }
        }

        protected override void Clear()
        {
            _Data = null;
            Invalidate();
        }

        protected override void ShowData(DashboardObject data)
        {
            _Data = data;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int size = Math.Max(40, Math.Min(Height - 40, Width / 3 - 16));
            Rectangle speedDial = new Rectangle(8, 8, size, size);
            Rectangle compass = new Rectangle(speedDial.Right + 16, 8, size, size);
            using (Pen pen = new Pen(ForeColor, 2))
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                // The speed dial runs clockwise over 270 degrees from 0 at the lower left.
                g.DrawArc(pen, speedDial, 135, 270);
                for (int speed = 0; speed <= MaxSpeed; speed += 20)
                    DrawNeedle(g, pen, speedDial, 135 + speed / MaxSpeed * 270, 0.85f, 1f);
                g.DrawEllipse(pen, compass);
                StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString("N", Font, brush, new PointF(compass.X + compass.Width / 2f, compass.Y + 10), center);
                g.DrawString(SpeedText, Font, brush, new PointF(speedDial.X + size / 2f, speedDial.Bottom + 8), center);
                g.DrawString(HeadingText, Font, brush, new PointF(compass.X + size / 2f, compass.Bottom + 8), center);
                int barsX = compass.Right + 16;
                g.DrawString(GSensorText, Font, brush, barsX, 8);
                string[] axes = { "X", "Y", "Z" };
                float[] values = _Data == null ? new float[3] : new[] { _Data.GSensorX, _Data.GSensorY, _Data.GSensorZ };
                int barWidth = Math.Max(10, Width - barsX - 48);
                for (int i = 0; i < 3; i++)
                {
                    int y = 36 + i * 40;
                    g.DrawString(axes[i], Font, brush, barsX, y);
                    g.DrawRectangle(pen, barsX + 16, y, barWidth, 14);
                    g.FillRectangle(Brushes.SeaGreen, barsX + 17, y + 1, (barWidth - 1) * Math.Min(values[i], MaxGSensor) / MaxGSensor, 13);
                    g.DrawString(values[i].ToString("0"), Font, brush, barsX + 16, y + 16);
                }
                if (_Data == null)
                    return;
                using (Pen needle = new Pen(Color.OrangeRed, 3))
                {
                    DrawNeedle(g, needle, speedDial, 135 + Math.Min(_Data.Speed, MaxSpeed) / MaxSpeed * 270, 0f, 0.8f);
                    // Angle is the heading clockwise from north; the compass points north up.
                    DrawNeedle(g, needle, compass, _Data.Angle - 90, 0f, 0.8f);
                }
                g.DrawString(_Data.Speed.ToString("0") + " km/h", Font, brush, new PointF(speedDial.X + size / 2f, speedDial.Y + size * 0.7f), center);
                g.DrawString(_Data.Angle.ToString("0") + "°", Font, brush, new PointF(compass.X + size / 2f, compass.Y + size * 0.7f), center);
            }
        }

        /// <summary>
        /// Draws a radius of the circle in bounds at angle degrees (clockwise from east), from
        /// inner to outer parts of the radius.
        /// </summary>
        private static void DrawNeedle(Graphics g, Pen pen, Rectangle bounds, float angle, float inner, float outer)
        {
            double radians = angle * Math.PI / 180;
            float cx = bounds.X + bounds.Width / 2f, cy = bounds.Y + bounds.Height / 2f, r = bounds.Width / 2f;
            g.DrawLine(pen, cx + (float)Math.Cos(radians) * r * inner, cy + (float)Math.Sin(radians) * r * inner,
                cx + (float)Math.Cos(radians) * r * outer, cy + (float)Math.Sin(radians) * r * outer);
        }
    }

    /// <summary>
    /// Speed and the G-sensor's X, Y and Z as curves over the records shown so far. Paused, the
    /// curves stay as they are; stopped, they are emptied.
    /// </summary>
    public class DashboardChart : DashboardPart
    {
        private ZedGraphControl zedGraph;
        private readonly PointPairList _Speed = new PointPairList();
        private readonly PointPairList[] _GSensor = { new PointPairList(), new PointPairList(), new PointPairList() };
        private LineItem[] _Curves;
        private DashboardObject _LastData;

        public DashboardChart()
        {
            InitializeComponent();
            GraphPane pane = zedGraph.GraphPane;
            pane.Title.IsVisible = false;
            pane.Y2Axis.IsVisible = true;
            _Curves = new[]
            {
                pane.AddCurve("", _Speed, Color.OrangeRed, SymbolType.None),
                pane.AddCurve("X", _GSensor[0], Color.RoyalBlue, SymbolType.None),
                pane.AddCurve("Y", _GSensor[1], Color.SeaGreen, SymbolType.None),
                pane.AddCurve("Z", _GSensor[2], Color.Goldenrod, SymbolType.None),
            };
            for (int i = 1; i < _Curves.Length; i++)
                _Curves[i].IsY2Axis = true;
        }

        /// <summary>
        /// Points on each curve: speed, then G-sensor X, Y and Z.
        /// </summary>
        public int PointCount
        {
            get { return _Speed.Count; }
        }

        public void SetTexts(string records, string speed, string gSensor)
        {
            GraphPane pane = zedGraph.GraphPane;
            pane.XAxis.Title.Text = records;
            pane.YAxis.Title.Text = speed + " (km/h)";
            pane.Y2Axis.Title.Text = gSensor;
            _Curves[0].Label.Text = speed;
            for (int i = 1; i < _Curves.Length; i++)
                _Curves[i].Label.Text = gSensor + " " + "XYZ"[i - 1];
        }

        protected override void Clear()
        {
            _LastData = null;
            _Speed.Clear();
            foreach (PointPairList list in _GSensor)
                list.Clear();
            Redraw();
        }

        /// <summary>
        /// Adds the record to the curves; the same record handed again adds nothing.
        /// </summary>
        protected override void ShowData(DashboardObject data)
        {
            if (data == _LastData)
                return;
            _LastData = data;
            double x = _Speed.Count + 1;
            _Speed.Add(x, data.Speed);
            _GSensor[0].Add(x, data.GSensorX);
            _GSensor[1].Add(x, data.GSensorY);
            _GSensor[2].Add(x, data.GSensorZ);
            Redraw();
        }

        private void Redraw()
        {
            zedGraph.AxisChange();
            zedGraph.Invalidate();
        }

        #region windows generated code

        private void InitializeComponent()
        {
            this.zedGraph = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            // 
            // zedGraph
            // 
            this.zedGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraph.Name = "zedGraph";
            this.zedGraph.TabIndex = 0;
            // 
            // DashboardChart
            // 
            this.Controls.Add(this.zedGraph);
            this.Name = "DashboardChart";
            this.Size = new System.Drawing.Size(448, 198);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

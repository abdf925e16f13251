// Stand-in for MB.Controls.ColorSlider, a third-party slider control that no registry serves:
// the members that the designer code sets. A horizontal slider from 0 to 100 that draws its bar,
// the elapsed part and the thumb, and raises Scroll when the user clicks or drags it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MB.Controls
{
    public class ColorSlider : Control
    {
        private int _Value;

        public ColorSlider()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Minimum = 0;
            Maximum = 100;
            ThumbSize = 10;
            BarInnerColor = Color.DimGray;
            BarOuterColor = Color.Silver;
            BarPenColor = Color.Gray;
            ElapsedInnerColor = Color.SeaGreen;
            ElapsedOuterColor = Color.MediumSeaGreen;
        }

        public event ScrollEventHandler Scroll;

        [DefaultValue(0)]
        public int Minimum { get; set; }
        [DefaultValue(100)]
        public int Maximum { get; set; }
        /// <summary>
        /// SmallChange and LargeChange are only stored in this stub, which handles no keys. The
        /// library's slider moves by them on arrow and page keys.
        /// </summary>
        public uint SmallChange { get; set; }
        public uint LargeChange { get; set; }
        public int ThumbSize { get; set; }
        /// <summary>
        /// ThumbRoundRectSize and BorderRoundRectSize are ignored here: this stub draws a square
        /// thumb and bar, where the library rounds their corners by these sizes.
        /// </summary>
        public Size ThumbRoundRectSize { get; set; }
        public Size BorderRoundRectSize { get; set; }
        public Color BarInnerColor { get; set; }
        public Color BarOuterColor { get; set; }
        public Color BarPenColor { get; set; }
        public Color ElapsedInnerColor { get; set; }
        public Color ElapsedOuterColor { get; set; }

        public int Value
        {
            get { return _Value; }
            set
            {
                if (value < Minimum || value > Maximum)
                    throw new ArgumentOutOfRangeException("Value", value, "Value must be between Minimum and Maximum.");
                if (_Value != value)
                {
                    _Value = value;
                    Invalidate();
                }
            }
        }

        private int ThumbX
        {
            get { return (Width - ThumbSize) * (_Value - Minimum) / Math.Max(1, Maximum - Minimum); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width <= ThumbSize || Height <= 0)
                return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int barHeight = Math.Max(2, Height / 2);
            Rectangle bar = new Rectangle(ThumbSize / 2, (Height - barHeight) / 2, Width - ThumbSize, barHeight);
            Rectangle elapsed = new Rectangle(bar.X, bar.Y, ThumbX, bar.Height);
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(bar.X, bar.Y, bar.Width, bar.Height + 1), BarOuterColor, BarInnerColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, bar);
            if (elapsed.Width > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(bar.X, bar.Y, bar.Width, bar.Height + 1), ElapsedOuterColor, ElapsedInnerColor, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, elapsed);
            using (Pen pen = new Pen(BarPenColor))
                e.Graphics.DrawRectangle(pen, bar);
            Rectangle thumb = new Rectangle(ThumbX, 0, ThumbSize - 1, Height - 1);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, thumb);
            e.Graphics.DrawRectangle(Pens.DimGray, thumb);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                Capture = true;
                MoveThumb(e.X, ScrollEventType.ThumbTrack);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Capture && e.Button == MouseButtons.Left)
                MoveThumb(e.X, ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
        }

        private void MoveThumb(int x, ScrollEventType type)
        {
            int oldValue = _Value;
            int range = Maximum - Minimum;
            int value = Minimum + (int)Math.Round((double)(x - ThumbSize / 2) * range / Math.Max(1, Width - ThumbSize));
            Value = Math.Max(Minimum, Math.Min(Maximum, value));
            if (Scroll != null)
                Scroll(this, new ScrollEventArgs(type, oldValue, _Value));
        }
    }
}

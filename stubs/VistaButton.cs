// Stand-in for VistaButtonTest.VistaButton, a third-party button control that no registry serves:
// the members that the designer code sets. It draws its button colour, Image and ButtonText, lights
// up under the mouse, and raises Click like any control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VistaButtonTest
{
    public class VistaButton : Control
    {
        private bool _Hovered;

        public VistaButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            ImageSize = new Size(24, 24);
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        public Color BaseColor { get; set; }
        public Color ButtonColor { get; set; }
        public Color HighlightColor { get; set; }
        public string ButtonText { get; set; }
        public int CornerRadius { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public Size ImageSize { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (SolidBrush brush = new SolidBrush(_Hovered ? HighlightColor : ButtonColor))
                e.Graphics.FillRectangle(brush, bounds);
            using (Pen pen = new Pen(BaseColor))
                e.Graphics.DrawRectangle(pen, bounds);
            if (Image != null)
                e.Graphics.DrawImage(Image, ImageBounds());
            if (!string.IsNullOrEmpty(ButtonText))
                TextRenderer.DrawText(e.Graphics, ButtonText, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private Rectangle ImageBounds()
        {
            int w = Math.Min(ImageSize.Width, Width), h = Math.Min(ImageSize.Height, Height);
            int x = (Width - w) / 2, y = (Height - h) / 2;
            string align = ImageAlign.ToString();
            if (align.EndsWith("Left")) x = 0;
            else if (align.EndsWith("Right")) x = Width - w;
            if (align.StartsWith("Top")) y = 0;
            else if (align.StartsWith("Bottom")) y = Height - h;
            return new Rectangle(x, y, w, h);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _Hovered = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _Hovered = false;
            Invalidate();
        }
    }
}

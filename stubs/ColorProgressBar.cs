// Stands in for the CodeProject ColorProgressBar control: a solid bar in BarColor with a BorderColor frame, whose
// Value is clamped to [Minimum, Maximum].
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorProgressBar
{
    public class ColorProgressBar : Control
    {
        public enum FillStyles
        {
            Solid
        }

        private Color barColor = Color.FromArgb(255, 128, 128);
        private Color borderColor = Color.Black;
        private FillStyles fillStyle = FillStyles.Solid;
        private int minimum = 0;
        private int maximum = 100;
        private int value = 0;

        public ColorProgressBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color BarColor
        {
            get { return barColor; }
            set { barColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public FillStyles FillStyle
        {
            get { return fillStyle; }
            set { fillStyle = value; Invalidate(); }
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Value = this.value; }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Value = this.value; }
        }

        public int Step { get; set; } = 10;

        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(minimum, Math.Min(maximum, value)); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = maximum > minimum ? (Width - 2) * (value - minimum) / (maximum - minimum) : 0;
            using (SolidBrush brush = new SolidBrush(barColor))
                e.Graphics.FillRectangle(brush, 1, 1, width, Height - 2);
            using (Pen pen = new Pen(borderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }
}

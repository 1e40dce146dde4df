// Stands in for OwnerControls.BitmapButton, an owner-drawn image button: ImgNormal, ImgHover on mouse-over and
// ImgClick while pressed; with HoldClick a click selects it and it keeps ImgClick until Selected is cleared.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OwnerControls
{
    public class BitmapButton : Button
    {
        private Image imgNormal, imgHover, imgClick;
        private bool selected, hover, pressed;

        public Image ImgNormal
        {
            get { return imgNormal; }
            set { imgNormal = value; Invalidate(); }
        }

        public Image ImgHover
        {
            get { return imgHover; }
            set { imgHover = value; Invalidate(); }
        }

        public Image ImgClick
        {
            get { return imgClick; }
            set { imgClick = value; Invalidate(); }
        }

        public bool HoldClick { get; set; }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (HoldClick) Selected = true;
            base.OnClick(e);
        }

        /// <summary>
        /// Without ImgNormal it paints as a plain button (Script's maximize button has no images).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (imgNormal == null)
            {
                base.OnPaint(e);
                return;
            }
            Image image = (pressed || selected) && imgClick != null ? imgClick : hover && imgHover != null ? imgHover : imgNormal;
            OnPaintBackground(e);
            e.Graphics.DrawImage(image, ClientRectangle);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }
}

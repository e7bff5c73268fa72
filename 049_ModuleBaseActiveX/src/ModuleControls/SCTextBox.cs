using System.Drawing;
using System.Windows.Forms;

namespace ModuleControls
{
    /// <summary>
    /// Text box of the modules with a coloured frame: BorderWidth pixels of BorderColor drawn on
    /// the parent around the box, and a one-pixel InnerBorderColor line just inside that frame.
    /// </summary>
    public class SCTextBox : TextBox
    {
        private Color m_borderColor = Color.Blue;
        private Color m_innerBorderColor = Color.White;
        private int m_nBorderWidth = 1;
        private Control m_paintedParent;

        public Color BorderColor { get { return m_borderColor; } set { m_borderColor = value; InvalidateFrame(); } }
        public Color InnerBorderColor { get { return m_innerBorderColor; } set { m_innerBorderColor = value; InvalidateFrame(); } }
        public int BorderWidth { get { return m_nBorderWidth; } set { m_nBorderWidth = value; InvalidateFrame(); } }

        protected override void OnParentChanged(System.EventArgs e)
        {
            if (m_paintedParent != null)
                m_paintedParent.Paint -= new PaintEventHandler(OnParentPaint);
            m_paintedParent = Parent;
            if (m_paintedParent != null)
                m_paintedParent.Paint += new PaintEventHandler(OnParentPaint);
            base.OnParentChanged(e);
        }

        protected override void OnLocationChanged(System.EventArgs e)
        {
            base.OnLocationChanged(e);
            InvalidateFrame();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            InvalidateFrame();
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            InvalidateFrame();
        }

        private void InvalidateFrame()
        {
            if (Parent != null)
                Parent.Invalidate(Rectangle.Inflate(Bounds, m_nBorderWidth + 1, m_nBorderWidth + 1));
        }

        private void OnParentPaint(object sender, PaintEventArgs e)
        {
            if (!Visible || m_nBorderWidth <= 0)
                return;
            Rectangle rc = Rectangle.Inflate(Bounds, m_nBorderWidth, m_nBorderWidth);
            using (Brush brush = new SolidBrush(m_borderColor))
            {
                e.Graphics.FillRectangle(brush, rc.X, rc.Y, rc.Width, m_nBorderWidth);
                e.Graphics.FillRectangle(brush, rc.X, rc.Bottom - m_nBorderWidth, rc.Width, m_nBorderWidth);
                e.Graphics.FillRectangle(brush, rc.X, rc.Y, m_nBorderWidth, rc.Height);
                e.Graphics.FillRectangle(brush, rc.Right - m_nBorderWidth, rc.Y, m_nBorderWidth, rc.Height);
            }
            using (Pen pen = new Pen(m_innerBorderColor))
                e.Graphics.DrawRectangle(pen, Bounds.X - 1, Bounds.Y - 1, Bounds.Width + 1, Bounds.Height + 1);
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ModuleControls
{
    /// <summary>
    /// Label whose background is a horizontal gradient from GradientColorOne to GradientColorTwo,
    /// framed by a 3D border of the given style.
    /// </summary>
    public class SCLabelGradient : Label
    {
        private Color m_colorOne = Color.White;
        private Color m_colorTwo = SystemColors.Control;
        private Border3DStyle m_borderStyle = Border3DStyle.Flat;

        public SCLabelGradient()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color GradientColorOne { get { return m_colorOne; } set { m_colorOne = value; Invalidate(); } }
        public Color GradientColorTwo { get { return m_colorTwo; } set { m_colorTwo = value; Invalidate(); } }
        public new Border3DStyle BorderStyle { get { return m_borderStyle; } set { m_borderStyle = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                return;
            using (Brush brush = new LinearGradientBrush(ClientRectangle, m_colorOne, m_colorTwo, LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, m_borderStyle);
        }
    }
}

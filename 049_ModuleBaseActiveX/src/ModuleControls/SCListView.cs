using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ModuleControls
{
    /// <summary>
    /// Details list view that can hold controls in its cells: a control added for a column and row
    /// is kept over that sub-item's bounds (filling it with DockStyle.Fill, else keeping its size)
    /// whenever the list is laid out, scrolled or its columns change.
    /// </summary>
    public class SCListView : ListView
    {
        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
            public DockStyle Dock;
        }

        private ArrayList m_embeddedControls = new ArrayList();

        public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
        {
            EmbeddedControl ec = new EmbeddedControl();
            ec.Control = c;
            ec.Column = col;
            ec.Row = row;
            ec.Dock = dock;
            m_embeddedControls.Add(ec);
            Controls.Add(c);
            PlaceEmbeddedControls();
        }

        /// <summary>Returns the control in the given cell, or null.</summary>
        public Control GetEmbeddedControl(int col, int row)
        {
            foreach (EmbeddedControl ec in m_embeddedControls)
            {
                if (ec.Column == col && ec.Row == row)
                    return ec.Control;
            }
            return null;
        }

        private void PlaceEmbeddedControls()
        {
            foreach (EmbeddedControl ec in m_embeddedControls)
            {
                if (ec.Row >= Items.Count || ec.Column >= Columns.Count)
                {
                    ec.Control.Visible = false;
                    continue;
                }
                Rectangle rc = Items[ec.Row].Bounds;
                int x = rc.X;
                for (int i = 0; i < ec.Column; i++)
                    x += Columns[i].Width;
                Rectangle cell = new Rectangle(x, rc.Y, Columns[ec.Column].Width, rc.Height);
                if (ec.Dock == DockStyle.Fill)
                    ec.Control.Bounds = cell;
                else
                    ec.Control.Location = cell.Location;
                ec.Control.Visible = true;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlaceEmbeddedControls();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            PlaceEmbeddedControls();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_PAINT, WM_HSCROLL, WM_VSCROLL, WM_MOUSEWHEEL: the rows may have moved.
            if (m.Msg == 0x000F || m.Msg == 0x0114 || m.Msg == 0x0115 || m.Msg == 0x020A)
                PlaceEmbeddedControls();
        }
    }
}

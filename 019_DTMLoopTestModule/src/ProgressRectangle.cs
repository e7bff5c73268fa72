using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SDKTYPELIBLib;


namespace DTMLoopTestModule
{
	/// <summary>
	/// Summary description for ProgressBar.
	/// </summary>
	public class ProgressRectangle : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		const float m_fChangeDistance = 25;//it is used for changing scale. Do not change it!.
        /// <summary>
        /// Scale labels indexed by ScaleSelection, rows 0 to 5; columns are the seven marks from
        /// left to right.
        /// </summary>
        private string[,] strScale = new string[,]{ {"  -10","0","25","50","75","100","110"}, //norm, 1
                                                    {"   -5","0","25","50","75","100","110"}, //norm, 2
                                                    {"     ","0","25","50","75","100","110"}, //norm, 3
                                                    {" -2.5" ,"0","25","50","75","100","110"},//norm 4
                                                    {"-1.25","0","25","50","75","100","110"}, //dp, 5
                                                    {"-1.25","0","25","50","75","100","103.13"}}; //dp, 6
        /// <summary>
        /// Row index into strScale; a value outside 0 to 5 throws when painting.
        /// </summary>
        public int ScaleSelection = 1;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Fill level in percent; it is clamped to the minimum and maximum when painting.
        /// </summary>
        public decimal m_fillRect = 0;// Position of variable.(for example 5)
        public float m_fMinimum;//minimum range
        public float m_fMaximum;//maximum range
        private float m_DpiX = 0;
        private float m_DpiY = 0;
		public ProgressRectangle()
		{	
			InitializeComponent();
		}
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
            base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ProgressRectangle
			// 
			this.Name = "ProgressRectangle";
			this.Size = new System.Drawing.Size(150, 40);
		}
		#endregion 

        #region private member
        //it is used to modify 96 point size of the font to ChangeDpiWidth including our notebook
		private float ChangeDpiX(float v)
		{
            // Layout is in 96-dpi units; at 120 dpi a 25-unit cell becomes 31.25 pixels.
            return (v * (m_DpiX / 96));
		}

        //it is used to modify 96 point size of the font to ChangeDpiHeight including our notebook
		private float ChangeDpiY(float v)
		{
            return (v * (m_DpiY / 96));
		}

		//it is used to modify 96 point size of the font that is changed DpiWidth and DpiHeight of our notebook
		private Font ChangeFontSize(Font f)
		{
			// Font size is divided by the DPI factor because point sizes already scale with DPI,
			// so text does not grow twice.
			return new Font(f.FontFamily,f.Size / (m_DpiX / 96));
		}

        //change coordination to fill retangle of the progressbar. If you used m_DpiX,m_DpiY in this library, you do not
        //need to use ChangeDpiX(x), ChangeDpiY(y).
		private void FillRectangle(Graphics g, Brush b, float x, float y, float width, float height)
		{
			g.FillRectangle(b, ChangeDpiX(x), ChangeDpiY(y), ChangeDpiX(width), ChangeDpiY(height));
		}

        //change coordination to draw retangle of the progressbar. If you used m_DpiX,m_DpiY in this library, you do not
        //need to use ChangeDpiX(x), ChangeDpiY(y).
        private void DrawRectangle(Graphics g, Pen p, float x, float y, float width, float height)
		{
            g.DrawRectangle(p, ChangeDpiX(x), ChangeDpiY(y), ChangeDpiX(width), ChangeDpiY(height));
		}

        //change coordination to draw string of the progressbar. If you used m_DpiX,m_DpiY in this library, you do not
        //need to use ChangeDpiX(x), ChangeDpiY(y).
        private void DrawString(Graphics g, string s, Font f, Brush b, float x, float y)
		{
            using (Font tmpFont = ChangeFontSize(f))
            {
                g.DrawString(s, tmpFont, b, ChangeDpiX(x), ChangeDpiY(y));
            }
		}

		#endregion 
        #region Paint function
        protected override void OnPaint(PaintEventArgs e)
        {
            // An inverted range draws nothing, which also avoids negative widths below.
            if (m_fMaximum < m_fMinimum)
                return;
            //1. declaration of Graphics
            //draw orange progressbar
            Graphics g = e.Graphics;
            Brush darkbrush = new SolidBrush(Color.Orange);
            //draw white-empty progressbar
            Brush emptybrush = new SolidBrush(Color.White);
            //draw gray grid
            Pen pen = new Pen(Color.Gray, 1);
            Font SmallMarkFont = new Font("Arial Narrow", 8);
            string strTemp = m_fillRect.ToString();
            // The decimal goes through text to become a float, and the bar is then drawn one unit
            // per percent.
            float fRectWidth = float.Parse(strTemp);
            int nOffset = 20;
            // DPI must be stored before any helper call, since every helper scales by it.
            m_DpiX = g.DpiX;
            m_DpiY = g.DpiY;
            if (fRectWidth < m_fMinimum)
                fRectWidth = m_fMinimum;
            if (fRectWidth > m_fMaximum)
                fRectWidth = m_fMaximum;

            // White background spans the whole range; the orange fill on top covers from the
            // minimum to the clamped value.
            FillRectangle(g, emptybrush, nOffset, 0, m_fMaximum - m_fMinimum, 20);
            FillRectangle(g, darkbrush, nOffset, 0, fRectWidth - m_fMinimum, 20);


            /*	Draw grid
		            |			|	|	|	|		|
		            0			25	50	75	100		110
            */
            
            float fMinv = m_fMinimum;
            // fMinv is the width of the part below zero; with minimum -10 it is 10, so the 0 mark
            // sits at 30 units.
            if (m_fMinimum <= 0)
                fMinv = 0 - m_fMinimum;
            DrawRectangle(g, pen, nOffset, 0, fMinv, 20);//Draw (100-10) scale  
            // Grid cells are 25 units wide, so the 25, 50, 75 and 100 lines fall at fixed offsets
            // from the 0 mark.
            DrawRectangle(g, pen, fMinv + nOffset, 0, m_fChangeDistance, 20);//Draw gray scale after 0 final scale is anyway 25
            DrawRectangle(g, pen, fMinv + m_fChangeDistance + nOffset, 0, m_fChangeDistance, 20);//Draw gray after 0
            DrawRectangle(g, pen, fMinv + 50 + nOffset, 0, m_fChangeDistance, 20);//Draw gray after 50
            DrawRectangle(g, pen, fMinv + 75 + nOffset, 0, m_fChangeDistance, 20);//Draw gray after 75
            // The last cell runs from 100 to the maximum; with maximum 110 it is 10 units wide.
            DrawRectangle(g, pen, fMinv +100+ nOffset, 0, m_fMaximum-100, 20);// Draw scale betwwen 100-110
            // Row 2 has a blank first label, so the 0 label is moved left to 15.
            if (ScaleSelection == 2) 
            {	// .. change scale from -1.25 to 0 
                DrawString(g, strScale[ScaleSelection,0], SmallMarkFont,Brushes.Black,0, 21);
                DrawString(g, strScale[ScaleSelection,1], SmallMarkFont,Brushes.Black,15, 21);
                DrawString(g, strScale[ScaleSelection,2], SmallMarkFont,Brushes.Black,40 + fMinv, 21);
            }
            else
            {
                DrawString(g, strScale[ScaleSelection,0], SmallMarkFont,Brushes.Black,0, 21);
                DrawString(g, strScale[ScaleSelection,1], SmallMarkFont,Brushes.Black,m_fChangeDistance, 21);
                DrawString(g, strScale[ScaleSelection,2], SmallMarkFont,Brushes.Black,40 + fMinv, 21);
            }
            DrawString(g, strScale[ScaleSelection,3], SmallMarkFont,Brushes.Black,65 + fMinv, 21);
            DrawString(g, strScale[ScaleSelection,4], SmallMarkFont,Brushes.Black,90 + fMinv, 21);
            DrawString(g, strScale[ScaleSelection,5], SmallMarkFont,Brushes.Black,108 + fMinv, 21);
            DrawString(g, strScale[ScaleSelection,6], SmallMarkFont,Brushes.Black,125 + fMinv, 21);
           
            // GDI objects made per paint are released here to avoid leaking handles on every
            // repaint.
            if (darkbrush != null)
            {
                darkbrush.Dispose();
            }
            if (emptybrush != null)
            {   emptybrush.Dispose();
            }
            if (pen != null)
            {   pen.Dispose();
            }
            if (SmallMarkFont != null)
            {   SmallMarkFont.Dispose();
            }
        }
        #endregion
	}
}

/*
 * Draws a horizontal bar gauge with two rows of scale labels, one above and one below. An orange
 * fill shows m_fillRect, clamped between m_fMinimum_Org and m_fMaximum, over a white track split
 * into outlined segments. All drawing happens in OnPaint, which first stores the surface DPI in
 * m_DpiX and m_DpiY, so the DPI helpers only use correct values during or after a paint. Lengths
 * are written in 96-DPI units and multiplied by DPI/96. The public fields take effect at the next
 * repaint.
 */
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.ComponentModel;
namespace DTMYtaProcessVariable
{
    public class ProgressRectangle : UserControl
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Value to show; OnPaint converts it to float and clamps it to m_fMinimum_Org..m_fMaximum
        /// before drawing.
        /// </summary>
        public decimal m_fillRect;
        public float m_fMinimum_Org = 0;
        /// <summary>
        /// Width of the first segment, in 96-DPI units; it also offsets the fill and every later
        /// segment, and its magnitude shifts the labels from index 2 on.
        /// </summary>
        public float m_fMinimum = 0;
        public float m_fMaximum = 0;//MesuringRangeでの入力範囲(通常100)
        /// <summary>
        /// Width of each of the four equal middle segments.
        /// </summary>
        public float m_fChangeDistance = 25;        
        
        /// <summary>
        /// Row 0 is the upper label row and row 1 the lower one, seven labels each, placed at fixed
        /// offsets in OnPaint.
        /// </summary>
        private string[,] strScale;
        private int upperPadding = 15;
        private int frontPadding = 25;
        private int upperScaleLabel = 0;
        private int lowerScaleLabel = 1;
        private float m_DpiX;
        private float m_DpiY;

        public ProgressRectangle()
        {
            string[,] ss = { { " 3.6", "4", "8", "12", "16", "20", "21.6" }, { "-2.5", "0", "25", "50", "75", "100", "110" } };
            strScale = ss;


            // このメソッド呼び出しはデザイナで必要です。
            InitializeComponent();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // ProgressRectangle
            // 
            this.Name = "ProgressRectangle";
            this.Size = new System.Drawing.Size(122, 20);
        }
        #endregion


        #region DPI対応メソッド
        /// <summary>
        /// dpiXに対応
        /// </summary>
        private float ChangeDpiX(float v)
        {
            float fv;
            fv = (float)(v * (m_DpiX / 96));
            return fv;
        }

        /// <summary>
        /// dpiYに対応
        /// </summary>
        private float ChangeDpiY(float v)
        {
            float fv;
            fv = (float)(v * (m_DpiY / 96));
            return fv;
        }

        /// <summary>
        /// フォントサイズ変更
        /// </summary>
        private Font ChangeFontSize(Font f)
        {
            Font nf;
            // Divides by the X DPI ratio, undoing OnPaint's font scaling: at 144 DPI its 12-point
            // font becomes 8 points again.
            nf = new Font(f.FontFamily, f.Size / (m_DpiX / 96));
            return nf;
        }

        private void DrawString(Graphics g, string s, Font f, Brush b, float x, float y)
        {
            using (Font tmpFont = ChangeFontSize(f))
            {
                g.DrawString(s, tmpFont, b, x, y);
            }
        }
        #endregion

        //プログレスバー描画
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            //現在のdpi値
            m_DpiX = g.DpiX;
            // Must be stored before any DrawString call, since ChangeFontSize divides by m_DpiX.
            m_DpiY = g.DpiY;
            float aspectX = m_DpiX / 96;
            float aspectY = m_DpiY / 96;


            Brush brushOrange = new SolidBrush(Color.Orange);
            Brush brushWhite = new SolidBrush(Color.White);
            // Truncation keeps the pen 1 pixel wide at 144 DPI ((int)1.5) and gives 2 only from
            // 192 DPI.
            Pen penRectangle = new Pen(Color.Gray, (int)(1 * aspectX));
            Font drawFont = new Font("Arial Narrow", (int)(8 * aspectX));

            string strfillRect;
            float fillRect;

            // The decimal goes through its current-culture string, which float.Parse reads back in
            // that same culture.
            strfillRect = m_fillRect.ToString();
            fillRect = float.Parse(strfillRect);

            // With bounds 0 and 100, a value of 120 is drawn as 100 and -5 as 0.
            if (fillRect < m_fMinimum_Org)
            {
                fillRect = m_fMinimum_Org;
            }
            if (fillRect > m_fMaximum)
            {
                fillRect = m_fMaximum;
            }
    
            //外側の四角
            g.FillRectangle(brushWhite, (int)(frontPadding * aspectX), (int)(upperPadding * aspectY), (int)((m_fMaximum + m_fMinimum) * aspectX), (int)(20 * aspectY));
            //ゲージ内容
            g.FillRectangle(brushOrange, (int)(frontPadding * aspectX), (int)(upperPadding * aspectY), (int)((fillRect + m_fMinimum) * aspectX), (int)(20 * aspectY));

            //マイナス補正
            float minNagate = m_fMinimum;
            // minNagate becomes the magnitude of m_fMinimum: -2.5 gives 2.5, and a positive value
            // is kept.
            if (m_fMinimum <= 0)
            {
                minNagate = 0 - m_fMinimum;
            }

            //境界線 - 入力信号の分割線
            g.DrawRectangle(penRectangle, (int)(frontPadding * aspectX), (int)(upperPadding * aspectY), (int)(m_fMinimum * aspectX), (int)(20 * aspectY));
            // Outlines run end to end: m_fMinimum, four of m_fChangeDistance, then 10 units. With
            // 2.5 and 25 they end at 2.5, 27.5, 52.5, 77.5, 102.5 and 112.5 units past
            // frontPadding.
            g.DrawRectangle(penRectangle, (int)((frontPadding + m_fMinimum) * aspectX), (int)(upperPadding * aspectY), (int)(m_fChangeDistance * aspectX), (int)(20 * aspectY));
            g.DrawRectangle(penRectangle, (int)((frontPadding + m_fMinimum + m_fChangeDistance) * aspectX), (int)(upperPadding * aspectY), (int)(m_fChangeDistance * aspectX), (int)(20 * aspectY));
            g.DrawRectangle(penRectangle, (int)((frontPadding + m_fMinimum + m_fChangeDistance * 2) * aspectX), (int)(upperPadding * aspectY), (int)(m_fChangeDistance * aspectX), (int)(20 * aspectY));
            g.DrawRectangle(penRectangle, (int)((frontPadding + m_fMinimum + m_fChangeDistance * 3) * aspectX), (int)(upperPadding * aspectY), (int)(m_fChangeDistance * aspectX), (int)(20 * aspectY));
            g.DrawRectangle(penRectangle, (int)((frontPadding + m_fMinimum + m_fChangeDistance * 4) * aspectX), (int)(upperPadding * aspectY), (int)(10 * aspectX), (int)(20 * aspectY));//span44-42

            //スケール描画
            DrawString(g, strScale[upperScaleLabel, 0], drawFont, Brushes.Black, 0f, 0f);                                       //3.6   bias:0
            // The first two upper labels sit at fixed x; from index 2 on, each x adds minNagate so
            // the labels move with the dividers.
            DrawString(g, strScale[upperScaleLabel, 1], drawFont, Brushes.Black, (int)(25 * aspectX), 0f);            //4     bias:25
            DrawString(g, strScale[upperScaleLabel, 2], drawFont, Brushes.Black, (int)((45 + minNagate) * aspectX), 0f);            //8     bias:45
            DrawString(g, strScale[upperScaleLabel, 3], drawFont, Brushes.Black, (int)((68 + minNagate) * aspectX), 0f);            //12    bias:68
            DrawString(g, strScale[upperScaleLabel, 4], drawFont, Brushes.Black, (int)((93 + minNagate) * aspectX), 0f);            //16    bias:93
            DrawString(g, strScale[upperScaleLabel, 5], drawFont, Brushes.Black, (int)((115 + minNagate) * aspectX), 0f);           //20    bias:115
            DrawString(g, strScale[upperScaleLabel, 6], drawFont, Brushes.Black, (int)((130 + minNagate) * aspectX), 0f);           //21.6  bias:130

            // Lower labels sit at y 36, below the 20-unit track that starts at y 15.
            DrawString(g, strScale[lowerScaleLabel, 0], drawFont, Brushes.Black, 0 * aspectX, (int)(36 * aspectY));                     //-2.5  bias:0
            DrawString(g, strScale[lowerScaleLabel, 1], drawFont, Brushes.Black, (int)(25 * aspectX), (int)(36 * aspectY));  //0     bias:25
            DrawString(g, strScale[lowerScaleLabel, 2], drawFont, Brushes.Black, (int)((45 + minNagate) * aspectX), (int)(36 * aspectY));  //25    bias:45
            DrawString(g, strScale[lowerScaleLabel, 3], drawFont, Brushes.Black, (int)((70 + minNagate) * aspectX), (int)(36 * aspectY));  //50    bias:70
            DrawString(g, strScale[lowerScaleLabel, 4], drawFont, Brushes.Black, (int)((95 + minNagate) * aspectX), (int)(36 * aspectY));  //75    bias:95
            DrawString(g, strScale[lowerScaleLabel, 5], drawFont, Brushes.Black, (int)((115 + minNagate) * aspectX), (int)(36 * aspectY));  //100   bias:115
            DrawString(g, strScale[lowerScaleLabel, 6], drawFont, Brushes.Black, (int)((133 + minNagate) * aspectX), (int)(36 * aspectY)); //110   bias:133

            //リソースの破棄
            if (brushOrange != null)
            {
                // The brushes and pen are created on each paint and released here at its end.
                brushOrange.Dispose();
            }
            if (brushWhite != null)
            {
                brushWhite.Dispose();
            }
            if(penRectangle != null)
            {
                penRectangle.Dispose();
            }
        }
    }
}

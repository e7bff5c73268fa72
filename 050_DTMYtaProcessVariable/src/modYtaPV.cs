/*
 * A COM-visible module, registered under the LocalDefinitions GUID and ProgId, that hosts one
 * ctlYtaPV panel and links it to the SDK manager's parameter handling. Initialize loads the
 * parameter list from an XML file in the SDK data path and hands it to the panel. It then connects
 * the list to the SDK and attaches the panel as its listener. Disconnect releases the list and the
 * panel. The Load handler rescales the panel's picture when the DPI is not 96.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BelneDor;
using SDKTYPELIBLib;
using ModuleBaseActiveX;
using ModuleControls;

namespace DTMYtaProcessVariable
{
    [ComVisible(true)]
    [ProgId(LocalDefinitions.DTM_PROGID)]
    [Guid(LocalDefinitions.DTM_CLASSID)]
    public class modYtaPV : baseModuleMain
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ctlYtaPV ctlYtaPV1;
        private SdkActXParList m_ParCollection;
        public modYtaPV()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Initialize replaces this empty list with the one read from XML.
            m_ParCollection = new SdkActXParList();
        }

        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlYtaPV1 = new DTMYtaProcessVariable.ctlYtaPV();
            this.SuspendLayout();
            //
            // ctlYtaPV1
            //
            this.ctlYtaPV1.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctlYtaPV1.Location = new System.Drawing.Point(0, 0);
            this.ctlYtaPV1.Name = "ctlYtaPV1";
            this.ctlYtaPV1.Size = new Size(664, 464);
            this.ctlYtaPV1.TabIndex = 0;
            //
            // modYtaPV
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctlYtaPV1);
            this.Name = "modYtaPV";
            this.Size = new System.Drawing.Size(664, 464);
            this.Load += new System.EventHandler(this.modYtaPV_loaded);
            this.ResumeLayout(false);
        }
        #endregion

        //NXの初期化はないので、XML読み込み、ctlInst.Initializeを呼ぶだけ。
        public override void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
        {
            this.m_SDKManager = pSDKManager;
            m_moduleID = moduleID;
            m_lFunctionId = lFunctionId;

            //M_ParCollectionの初期化
            CXMLReader m_Reader;
            // The reader gets the schema from the SDK data path, and bstrInitialization names a
            // file in that same folder.
            m_Reader = new CXMLReader(m_SDKManager.DDInformation.DataPath + @"\SdkModuleConf_schema.xsd");
            m_Reader.Open(m_SDKManager.DDInformation.DataPath + @"\" + bstrInitialization);
            m_Reader.Read();

            m_ParCollection = (SdkActXParList)m_Reader.GetParList();

            //ここで全パラメータがNX読み込み可または書込み可になってしまうので、ユーザ定義はNX読み書き不可をたてる。
            for (int i = 0; i < m_ParCollection.Size; i++)
            {
                ParInfo info = m_ParCollection.GetItemAtIndex(i);
                // ORs flag 1024 into each parameter's status, keeping its other bits.
                info.Status |= (TStatusType)1024;  //ユーザ定義は読み込みも書き込みもしない
            }

            //XMLファイルにあったpardisTableの情報を初期化する
            m_Reader.GetPardisListNext();

            // The panel gets the list before the SDK manager and access mode are set on it, and it
            // is attached as listener last.
            ctlYtaPV1.Initialize(m_SDKManager, m_ParCollection);

            m_ParCollection.SDKManager = pSDKManager;
            m_ParCollection.InitParamSet(enumSDKAccessType.SDKReading_Writeing);
            m_ParCollection.AttachListener((IActXDisplayParameter)ctlYtaPV1);
        }

        public override void Disconnect()
        {
            if (m_ParCollection != null)
                m_ParCollection.Dispose();

            if (ctlYtaPV1 != null)
                ctlYtaPV1.Disconnect();
            base.Disconnect();
        }

        //制御盤内の縦横比を変更した場合、設定値でControlの大きさが変わるため、CmPIS_AJ77と同じ方法で大きさを変えてみる。
        private void modYtaPV_loaded(object sender, System.EventArgs e)
        {
            magPosition(ctlYtaPV1.Controls);
        }

        //CmPIS_AJ77の部品倍率を変更するメソッドをそのまま入れている
        private void magPosition(System.Collections.IEnumerable controls)
        {

            float w = 0;
            float h = 0;
            // Ratio of current to design DPI, e.g. 120 DPI gives 1.25; a zero dimension falls back
            // to 1.
            w = CurrentAutoScaleDimensions.Width == 0 ? 1 : CurrentAutoScaleDimensions.Width / 96;  //のちの比較で０になっていると困るため。
            h = CurrentAutoScaleDimensions.Height == 0 ? 1 : CurrentAutoScaleDimensions.Height / 96;

            //倍率がかわっていないのに倍率変更を書けたりしないように、さらに縦横比がかわったあとだけ演算するようにする。
            if (w == 1.0F && h == 1.0F) return;

            System.Collections.IEnumerator enmr = controls.GetEnumerator();

            while (enmr.MoveNext())
            {
                // On a group box the enumerator switches to its children, so the search goes on
                // inside it rather than among the outer controls that follow.
                if (enmr.Current is SCGroupBox)
                {
                    enmr = ((SCGroupBox)enmr.Current).Controls.GetEnumerator();
                }
                else if (enmr.Current is PictureBox)
                {
                    PictureBox pb = (PictureBox)enmr.Current;
                    // Only pictureBox1 is resized. At ratio 1.25 a 100x40 box becomes 125x50, and
                    // its image is redrawn into a new bitmap of the scaled size with bicubic
                    // interpolation. The loop stops after this match.
                    if (pb.Name == "pictureBox1")
                    {
                        pb.Size = new System.Drawing.Size((int)(pb.Size.Width * w), (int)(pb.Size.Height * h));
                        Image img = pb.Image;
                        Image img_s = new Bitmap((int)(img.Size.Width * w), (int)(img.Size.Height * h));
                        Graphics g = Graphics.FromImage(img_s);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.DrawImage(img, 0, 0, (int)(img.Size.Width * w), (int)(img.Size.Height * h));
                        g.Dispose();
                        pb.Image = img_s;
                        break;
                    }
                }
            }// while (enmr.MoveNext())
            Invalidate();
        }// magPosition
    }
}

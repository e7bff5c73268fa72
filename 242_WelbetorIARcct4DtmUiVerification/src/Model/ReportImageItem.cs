/*
 * Holds a label and raw image bytes behind plain get/set properties; a new instance starts with a
 * fixed label text and a ten-byte zero array.
 */
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;



namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model

{
    public class ReportImageItem
    {
        private string label = "Hello word!!!";
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        private byte[] imageSource = new byte[10]; 
        public byte[] ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; }
        }
     }
}

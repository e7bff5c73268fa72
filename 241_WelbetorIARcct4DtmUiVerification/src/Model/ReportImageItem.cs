/*
 * Holds a label string and a raw image byte array, each behind a plain get/set property with no
 * checks, so null or any length can be assigned.
 */
using System.ComponentModel.Design.Serialization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model
{
    public class ReportImageItem
    {

        string label="Hello word!!!";
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        /// <summary>
        /// Starts as ten zeroed bytes rather than null.
        /// </summary>
        byte[] imageSource =new byte[10];
        public byte[] ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
            }
        }
    }
}

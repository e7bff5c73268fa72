/*
 * Holds one decoded packed measurement: a status byte, a timestamp as text, the La, Lc and Lcp
 * levels and a list of band levels.
 */
using System.Collections.Generic;

namespace QualeNor.Common.WN100.Models
{
    public class PackedData
    {
        /// <summary>
        /// PackedDataParser leaves this at 0.
        /// </summary>
        private byte status;
        /// <summary>
        /// Holds DateTime text in the current culture's format, not a DateTime.
        /// </summary>
        private string timeStamp;
        /// <summary>
        /// Filled by PackedDataParser from three hex digits divided by 10, for example 50.0 from
        /// 500.
        /// </summary>
        private float la;
        private float lc;
        private float lcp;
        /// <summary>
        /// Null until set; PackedDataParser fills it with FrequencyBandsSum entries in band order.
        /// </summary>
        private IList<float> oBList;

        public byte Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public string TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                timeStamp = value;
            }
        }

        public float La
        {
            get
            {
                return la;
            }
            set
            {
                la = value;
            }
        }

        public float Lc
        {
            get
            {
                return lc;
            }
            set
            {
                lc = value;
            }
        }

        public float Lcp
        {
            get
            {
                return lcp;
            }
            set
            {
                lcp = value;
            }
        }

        public IList<float> OBList
        {
            get
            {
                return oBList;
            }
            set
            {
                oBList = value;
            }
        }
    }
}

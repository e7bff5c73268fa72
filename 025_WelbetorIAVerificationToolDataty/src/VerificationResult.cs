/*
 * Serializable result records for verification runs, each a set of properties with no logic except
 * AnalogOutputItemResult.Copy. Paired classes keep one shape for stored data and one for display.
 * VerificationResult and StandardVerificationResult hold ids as int and times as DateTime. Their
 * Display counterparts hold those fields as strings and keep the result values typed. The
 * overall-result classes wrap item results with an IsNA flag that starts false. Formatter
 * serialization of Serializable types records field names, including private backing fields, so
 * renaming a field changes the stored shape.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// One verification item: an id, a name, its outcome, when it last ran and a 16-bit
    /// VerificationModel code.
    /// </summary>
    [Serializable]
    public class VerificationResult
    {
        public int Id
        {
            set;
            get;
        }

        public string Name
        {
            set;
            get;
        }

        public VerificationResults Result
        {
            set;
            get;
        }

        public DateTime LastTime
        {
            set;
            get;
        }

        public UInt16 VerificationModel
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Display form of VerificationResult. Id, LastTime and VerificationModel are strings, so
    /// whoever fills the object formats the numbers and the time.
    /// </summary>
    [Serializable]
    public class VerificationDisplayResult
    {
        public string Id
        {
            set;
            get;
        }

        public string Name
        {
            set;
            get;
        }

        public VerificationResults Result
        {
            set;
            get;
        }

        public string LastTime
        {
            set;
            get;
        }

        public string VerificationModel
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Display form of StandardVerificationResult, with the three times as strings and the three
    /// outcomes kept as VerificationResults.
    /// </summary>
    [Serializable]
    public class StandardVerificationDisplayResult
    {
        public string Id
        {
            set;
            get;
        }

        public string Name
        {
            set;
            get;
        }

        public VerificationResults FlowResult
        {
            get;
            set;
        }

        public VerificationResults NoFlowResult
        {
            get;
            set;
        }

        public VerificationResults TotalResult
        {
            get;
            set;
        }

        public string FlowLastTime
        {
            get;
            set;
        }

        public string NoFlowLastTime
        {
            get;
            set;
        }

        public string TotalLastTime
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds separate outcomes and times for flow, no-flow and total, each set on its own. Nothing
    /// here derives TotalResult from the other two.
    /// </summary>
    [Serializable]
    public class StandardVerificationResult
    {
        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public VerificationResults FlowResult
        {
            get;
            set;
        }

        public VerificationResults NoFlowResult
        {
            get;
            set;
        }

        public VerificationResults TotalResult
        {
            get;
            set;
        }

        public DateTime FlowLastTime
        {
            get;
            set;
        }

        public DateTime NoFlowLastTime
        {
            get;
            set;
        }

        public DateTime TotalLastTime
        {
            get;
            set;
        }
    }

    [Serializable]
    public class VerificationResultCollection
    {
        /// <summary>
        /// Results starts as an empty list, never null. The private setter fixes the list
        /// reference, but its contents can still be changed through IList.
        /// </summary>
        public VerificationResultCollection()
        {
            Results = new List<VerificationResult>();
        }

        public IList<VerificationResult> Results
        {
            get;
            private set;
        }

        /// <summary>
        /// 上一次测试时间
        /// </summary>
        public DateTime LastTime
        {
            set;
            get;
        }
    }

    /// <summary>
    /// IsNA starts false, and Result is null until a caller assigns an item.
    /// </summary>
    [Serializable]
    public class AnalogInputOverallResult
    {
        private bool isNA = false;

        public bool IsNA
        {
            get { return isNA; }
            set { isNA = value; }
        }

        public AnalogInputItemResult Result
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One analog-input item whose float setting, measured and error values start at 0. ErrorValue
    /// is stored as given; nothing here computes it from the other two.
    /// </summary>
    [Serializable]
    public class AnalogInputItemResult
    {
        private bool isNA = false;

        /// <summary>
        /// 是否NA
        /// </summary>
        public bool IsNA
        {
            get { return isNA; }
            set { isNA = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private float settingValue = 0.0F;

        /// <summary>
        /// 设定值
        /// </summary>
        public float SettingValue
        {
            get { return settingValue; }
            set { settingValue = value; }
        }

        private float measuredValue = 0.0F;

        /// <summary>
        /// 测量值
        /// </summary>
        public float MeasuredValue
        {
            get { return measuredValue; }
            set { measuredValue = value; }
        }

        private float errorValue = 0.0F;

        /// <summary>
        /// 误差值
        /// </summary>
        public float ErrorValue
        {
            get { return errorValue; }
            set { errorValue = value; }
        }

        private VerificationResults result;

        /// <summary>
        /// 结果
        /// </summary>
        public VerificationResults Result
        {
            get { return result; }
            set { result = value; }
        }

        private DateTime lastTime;

        /// <summary>
        /// 上一次测试时间
        /// </summary>
        public DateTime LastTime
        {
            get { return lastTime; }
            set { lastTime = value; }
        }
    }

    /// <summary>
    /// This outcome reuses AnalogOutputItemResult for its single item, so its setting value is an
    /// int.
    /// </summary>
    [Serializable]
    public class PulseOutputOverallResult
    {
        private bool isNA = false;

        /// <summary>
        /// 是否NA
        /// </summary>
        public bool IsNA
        {
            get { return isNA; }
            set { isNA = value; }
        }

        public AnalogOutputItemResult Result
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The class does not create Results, so it stays null until assigned.
    /// VerificationResultCollection and TransmitterVerificationResult, by contrast, start with
    /// empty lists.
    /// </summary>
    [Serializable]
    public class AnalogOutputOverallResult
    {
        private bool isNA = false;

        /// <summary>
        /// 是否NA
        /// </summary>
        public bool IsNA
        {
            get { return isNA; }
            set { isNA = value; }
        }

        public List<AnalogOutputItemResult> Results
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Counterpart of AnalogInputItemResult with an int SettingValue in place of a float, and no
    /// IsNA flag.
    /// </summary>
    [Serializable]
    public class AnalogOutputItemResult
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private int settingValue = 0;

        /// <summary>
        /// 设定值
        /// </summary>
        public int SettingValue
        {
            get { return settingValue; }
            set { settingValue = value; }
        }

        private float measuredValue = 0.0F;

        /// <summary>
        /// 测量值
        /// </summary>
        public float MeasuredValue
        {
            get { return measuredValue; }
            set { measuredValue = value; }
        }

        private float errorValue = 0.0F;

        /// <summary>
        /// 误差值
        /// </summary>
        public float ErrorValue
        {
            get { return errorValue; }
            set { errorValue = value; }
        }

        private VerificationResults result;

        /// <summary>
        /// 结果
        /// </summary>
        public VerificationResults Result
        {
            get { return result; }
            set { result = value; }
        }

        private DateTime lastTime;

        /// <summary>
        /// 上一次测试时间
        /// </summary>
        public DateTime LastTime
        {
            get { return lastTime; }
            set { lastTime = value; }
        }

        /// <summary>
        /// Overwrites all six properties with those of src and always returns true. Every copied
        /// member is a value type or a string, so the two objects share no mutable state
        /// afterwards. A null src throws NullReferenceException on the first read.
        /// </summary>
        public bool Copy(AnalogOutputItemResult src)
        {
            Name = src.Name;
            SettingValue = src.SettingValue;
            MeasuredValue = src.MeasuredValue;
            ErrorValue = src.ErrorValue;
            Result = src.Result;
            LastTime = src.LastTime;

            return true;
        }
    }

    /// <summary>
    /// Item that carries a ResistanceTypes kind and an IsOpenLoop flag beside the measured value.
    /// Unlike the other item classes, its IsNA is an auto-property, and it also starts false.
    /// </summary>
    [Serializable]
    public class InsResistanceItemResult
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private float measuredValue = 0.0F;

        /// <summary>
        /// 测量值
        /// </summary>
        public float MeasuredValue
        {
            get { return measuredValue; }
            set { measuredValue = value; }
        }

        private VerificationResults result;

        /// <summary>
        /// 结果
        /// </summary>
        public VerificationResults Result
        {
            get { return result; }
            set { result = value; }
        }

        public ResistanceTypes Type { get; set; }	
		public bool IsOpenLoop { get; set; }
        /// <summary>
        /// 是否NA
        /// </summary>
        public bool IsNA { get; set; }

        private DateTime lastTime;

        /// <summary>
        /// 上一次测试时间
        /// </summary>
        public DateTime LastTime
        {
            get { return lastTime; }
            set { lastTime = value; }
        }
    }
    /// <summary>
    /// Results is a public field initialised to an empty list, so it can be used at once. Any
    /// caller can also replace it, including with null.
    /// </summary>
    [Serializable]
    public class TransmitterVerificationResult
    {
        public List<AnalogOutputItemResult> Results = new List<AnalogOutputItemResult>();
        private float spanValue = 0.0F;
        public float SpanValue
        {
            get { return spanValue; }
            set { spanValue = value; }
        }
        public bool IsNA { get; set; }
    }
}

/*
 * Carries one mole component's number, name, current mole percent, allowed upper and lower range,
 * and the message to show when the percent falls outside that range. MoleViewModel copies these
 * values and tests the percent against the two bounds.
 */
using System.Reflection;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Describes a single mole component with its allowed range.
    /// </summary>
    [Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    [DataContract()]
    public class MoleItemInfo
    {
        //Member path: 'ComponentNumber'
        [DataMember]
        private int componentNumber;
        //Member path: 'ComponentName'
        [DataMember]
        private string componentName;
        //Member path: 'MolePercent'
        [DataMember]
        public decimal MolePercent { get; set; }
        //Member path: 'UpperRange'
        [DataMember]
        private decimal upperRange;
        //Member path: 'LowerRange'
        [DataMember]
        private decimal lowerRange;
        //Member path: 'ErrorMessage'
        [DataMember]
        private string errorMessage;
        /// <summary>
        /// Mind the parameter order: upper range comes before lower range, and the mole percent is
        /// last. Swapping the bounds would make MoleViewModel's range check reject every percent.
        /// </summary>
        public MoleItemInfo(int componentNumber, string componentName,
                            decimal upperRange, decimal lowerRange, string errorMessage, decimal molePercent)
        {
            this.componentNumber = componentNumber;
            this.componentName = componentName;
            this.upperRange = upperRange;
            this.lowerRange = lowerRange;
            this.errorMessage = errorMessage;
            // MolePercent is the only settable member, so it is the one value that can change
            // after construction; the rest stay fixed.
            MolePercent = molePercent;
        }
        
        /// <summary>
        ///  Id accessor
        /// </summary>
        public int ComponentNumber
        {
            get { return componentNumber; }
        }
        public string ComponentName
        {
            get { return componentName; }
        }
        public decimal UpperRange
        {
            get { return upperRange; }
        }
        public decimal LowerRange
        {
            get { return lowerRange; }
        }
        public string ErrorMessage
        {
            get { return errorMessage; }
        }
    }
}

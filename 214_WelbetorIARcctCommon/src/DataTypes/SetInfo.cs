namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// How a parameter depends on the concentration set selected in the device.
    /// </summary>
    public enum SetAttributes
    {
        /// <summary>The parameter belongs to no set.</summary>
        Undefined = -1,

        /// <summary>The parameter belongs to the one set given by the set id.</summary>
        Index = 0,

        /// <summary>The parameter is read or written for every set.</summary>
        All = 1
    }

    /// <summary>
    /// The set attribute and the set id of a parameter (or a group of parameters).
    /// </summary>
    public class SetInfo
    {
        public SetInfo(SetAttributes setAttr, int setId)
        {
            this.SetAttr = setAttr;
            this.SetId = setId;
        }

        public SetAttributes SetAttr { get; private set; }

        public int SetId { get; private set; }
    }
}

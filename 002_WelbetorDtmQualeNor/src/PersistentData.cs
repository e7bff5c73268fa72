namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// xml Persistent model
    /// </summary>
    public class PersistentData
    {
        public PersistentData(
            string blockIdentity,
            string parentSymbol,
            string symName,
            string elementId,
            string label,
            string deviceValue,
            string unit,
            string userInputValue)
        {
            // All fields are strings, so device and user values are stored as display text, not as
            // raw bytes.
            BlockIdentity = blockIdentity;
			ParentSymbol = parentSymbol;
            SymName = symName;
            ElementId = elementId;
            Label = label;
            DeviceValue = deviceValue;
            Unit = unit;
            UserInputValue = userInputValue;
        }

        /// <summary>
        /// Gets or sets the block identity.
        /// </summary>
        /// <value>The block identity.</value>
        public string BlockIdentity { get; set; }
        
        /// <summary>
        /// Gets or sets the parent symbol.
        /// </summary>
        /// <value>The parent symbol.</value>
		public string ParentSymbol { get; set; }

        /// <summary>
        /// Gets or sets the name of the sym.
        /// </summary>
        /// <value>The name of the sym.</value>
        public string SymName { get; set; }
        
        /// <summary>
        /// Gets or sets the element id.
        /// </summary>
        /// <value>The element id.</value>
		public string ElementId { get; set; }           
        
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
		public string Label { get; set; }        
        
        /// <summary>
        /// Gets or sets the device value.
        /// </summary>
        /// <value>The device value.</value>
		public string DeviceValue { get; set; }     
        
        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
		public string Unit { get; set; }
        
        /// <summary>
        /// Gets or sets the user input value.
        /// </summary>
        /// <value>The user input value.</value>
		public string UserInputValue { get; set; }  
    }
}

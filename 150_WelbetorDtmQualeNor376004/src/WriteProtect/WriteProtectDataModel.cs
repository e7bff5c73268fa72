using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._376004.WriteProtect
{
    /// <summary>
    /// Write Protect Data Model
    /// </summary>
    public class WriteProtectDataModel
    {
        /// <summary>
        /// variableList
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// methodList
        /// </summary>
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteProtectDataModel"/> class.
        /// </summary>
        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }

        /// <summary>
        /// Gets or sets variableList
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        /// <summary>
        /// Gets or sets methodList
        /// </summary>
        public Dictionary<string, string> MethodList
        {
            get { return this.methodList; }
            set { this.methodList = value; }
        }

        /// <summary>
        /// Create Variable List
        /// </summary>
        private void CreateVariableList()
        {
            // Each key is the same as the device variable name it maps to.
            this.variableList.Add("write_protect", "write_protect");
            this.variableList.Add("enable_write_password", "enable_write_password");
            this.variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Create Method List
        /// </summary>
        private void CreateMethodList()
        {
            // The keys are names used by the view, and the values are the names of the device
            // methods they run.
            this.methodList.Add("method_change_to_new_password", "new_password_method");
            this.methodList.Add("method_write_enable_10min", "enable_write_method");
        }
    }
}

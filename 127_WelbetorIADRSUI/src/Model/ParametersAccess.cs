/*
 * Declares the operations for loading parameters from defaults, a dataset agent or a file, and for
 * saving them back to either. Each operation reports its outcome through a callback taking a bool
 * and a string.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.Utility;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.Datatypes.DataTypes;

namespace Welbetor.IA.DRS.UI.Model
{
    internal abstract class ParametersAccess
    {
        /// <summary>
        /// Every subclass reads and writes this one shared UIParameters instance.
        /// </summary>
        protected UIParameters UIParameters => UIParameters.Instance;

        public abstract void LoadDefault(Action<bool, string> onLoaded);
        public abstract void LoadFromDataset(IUIDataAccessAgent agent, Action<bool, string> onLoaded);
        public abstract void SaveToDataset(IUIDataAccessAgent agent, Action<bool, string> onSaved);
        public abstract void LoadFromFile(string filePath, Action<bool, string> onLoaded);
        public abstract void SaveToFile(string filePath, Action<bool, string> onSaved);
    }
}

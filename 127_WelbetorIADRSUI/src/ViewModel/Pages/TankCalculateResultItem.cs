/*
 * Pairs a pressure and a volume result for one numbered row. Setting RefreshAction hands the same
 * callback to both ResultVariables, so an accepted change in either one triggers it. The two
 * children are created with the item and never replaced, which keeps that wiring valid.
 */
using System;
using WPF.MVVM.Componets;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class TankCalculateResultItem : DataErrorInfoObject
    {
        private Action refreshAction;

        public Action RefreshAction
        {
            get { return refreshAction; }
            set
            {
                refreshAction = value;
                pressure.RefreshAction = refreshAction;
                volume.RefreshAction = refreshAction;
            }
        }

        private ResultPointType pointType;
        private FunctionContext functionContext;

        /// <summary>
        /// Held only on this item; it is not copied to Pressure or Volume, which keep their own
        /// PointType.
        /// </summary>
        public ResultPointType PointType
        {
            get { return pointType; }
            set { pointType = value; }
        }

        private ResultVariable pressure = new ResultVariable();
        private ResultVariable volume = new ResultVariable();

        public TankCalculateResultItem(FunctionContext context)
        {
            functionContext = context;
        }

        private string indexNo;

        public string IndexNo
        {
            get { return indexNo; }
            set
            {
                indexNo = value;
                RaisePropertyChanged("IndexNo");
            }
        }

        public ResultVariable Pressure { get { return pressure; } }
        public ResultVariable Volume { get { return volume; } }
    }
}

/*
 * Models one numbered row of the table as a pair of X and Y elements, and keeps a reference to the
 * owning table view model for neighbour queries, download permission and view refresh. State,
 * reset, value and error calls are forwarded to both elements, which are used without null checks,
 * so PointX and PointY must be assigned before any of those calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class PointParameterViewModel : ViewModelBase
    {
        private int _no;
        private bool _isReadOnly;
        private ElementViewModel _pointX;
        private ElementViewModel _pointY;
        private readonly TCUserTableViewModelBase _tcUserTable;
        
        /// <summary>
        /// データNo.
        /// </summary>
        public int No
        {
            get
            {
                return _no;
            }
            set
            {
                _no = value;
                OnPropertyChanged("No");
            }
        }

        /// <summary>
        /// Readonly属性
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// X座標
        /// </summary>
        public ElementViewModel PointX
        {
            get
            {
                return _pointX;
            }
            set
            {
                _pointX = value;
                OnPropertyChanged("PointX");
            }
        }

        /// <summary>
        /// Y座標
        /// </summary>
        public ElementViewModel PointY
        {
            get
            {
                return _pointY;
            }
            set
            {
                _pointY = value;
                OnPropertyChanged("PointY");
            }
        }

        /// <summary>
        /// Only the owner is set here; No, IsReadOnly and both points are assigned afterwards
        /// through their properties.
        /// </summary>
        public PointParameterViewModel(TCUserTableViewModelBase tcut)
        {
            this._tcUserTable = tcut;
        }

        /// <summary>
        /// Read-only rows are not validated, only reset to their plain display state; editable rows
        /// go through CheckValue.
        /// </summary>
        public void UpdateState()
        {
            if (IsReadOnly)
            {
                _pointX.ResetDisplayState();
                _pointY.ResetDisplayState();
                return;
            }

            CheckValue();
        }

        public void ResetState()
        {
            _pointX.ResetDisplayState();
            _pointY.ResetDisplayState();
        }

        public void ResetDisplayValue()
        {
            _pointX.ResetDisplayValue();
            _pointY.ResetDisplayValue();
        }

        public void SetDeviceValue( double x, double y )
        {
            _pointX.SetDeviceValue(x);
            _pointY.SetDeviceValue(y);
        }

        public ElementViewModel GetElement( AxisType axisType )
        {
            // Any axis value other than X returns PointY.
            return axisType == AxisType.X ? PointX : PointY;
        }

        public IEnumerable<PointParameterViewModel> EnumerableLowerPointList()
        {
            // Filters the owner's full list each time it is enumerated, so it reflects the current
            // No values; the row itself and rows sharing its No are excluded.
            return _tcUserTable.PointParameterList.Where(p => p.No < _no);
        }

        public IEnumerable<PointParameterViewModel> EnumerableUpperPointList()
        {
            // Same rule as the lower list, keeping only rows whose No is strictly greater.
            return _tcUserTable.PointParameterList.Where(p => p.No > _no);
        }

        public bool CanDownload()
        {
            return _tcUserTable.CanDownload();
        }

        public bool HasError()
        {
            // True if either axis reports an error; Y is not queried when X already has one.
            return _pointX.HasError() || _pointY.HasError();
        }

        public void UpdateView()
        {
            _tcUserTable.UpdateView();
        }

        public void CheckValue()
        {
            _pointX.UpdateDisplayState();
            _pointY.UpdateDisplayState();
        }
    }
}

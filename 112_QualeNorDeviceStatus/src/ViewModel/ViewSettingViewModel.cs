/*
 * Holds the Normal, Warning and Error filter checkboxes and combines their checked states into a
 * ViewState flag set. Each checkbox change runs one handler. That handler enforces the rule that
 * Normal can be on only while Warning is on, then raises ViewStateChanged with the new flags.
 */
using QualeNor.DeviceStatus;
using QualeNor.DeviceStatus.Resource;
using WPF.MVVM.Componets;

namespace QualeNor.DeviceStatus.ViewModel
{
    public class ViewSettingViewModel
    {
        public ViewStateChangedHandlerEvent ViewStateChanged;

        public ViewSettingItem NormalState { get; private set; }
        public ViewSettingItem WarningState {get; private set;}
        public ViewSettingItem ErrorState {get; private set;}
        
        public ViewSettingViewModel()
        {
            InitViewSates();
        }

        private void InitViewSates()
        {
            this.NormalState = new ViewSettingItem()
            {
                Status = Status.None,
                IsHitTestVisible = true,
                IsTabStop = true,
                Label = Strings.ViewStateLabel_Normal,
            };

            this.WarningState = new ViewSettingItem()
            {
                Status = Status.Warn,
                IsHitTestVisible = true,
                IsTabStop = true,
                Label = Strings.ViewStateLabel_Warning,
            };

            // The Error checkbox is created unclickable and unfocusable, and nothing in this class
            // enables it.
            this.ErrorState = new ViewSettingItem()
            {
                Status = Status.Error,
                Label = Strings.ViewStateLabel_Error,
                IsHitTestVisible = false,
                IsTabStop = false,
            };

            this.NormalState.OnCheckedStateChanged += new ViewSettingItem.OnIsCheckedChangedEventHandler(OnViewStateChanaged);
            this.WarningState.OnCheckedStateChanged += new ViewSettingItem.OnIsCheckedChangedEventHandler(OnViewStateChanaged);
            this.ErrorState.OnCheckedStateChanged += new ViewSettingItem.OnIsCheckedChangedEventHandler(OnViewStateChanaged);
        }

        /// <summary>
        /// Unchecking Warning also unchecks Normal through UpdateIsCheckedTo, which does not call
        /// this handler again, and disables Normal until Warning is checked. Checking Warning again
        /// re-enables Normal but leaves it unchecked.
        /// </summary>
        void OnViewStateChanaged(object sender)
        {
            if (!this.WarningState.IsChecked)
            {
                this.NormalState.UpdateIsCheckedTo(false);
            }

            this.NormalState.IsHitTestVisible = this.WarningState.IsChecked;
            this.NormalState.IsTabStop = this.WarningState.IsChecked;

            if (ViewStateChanged != null)
                ViewStateChanged(this, new ViewStateEventArgs(this.ViewState));
        }

        public ViewState ViewState
        {
            // With Normal off and Warning and Error on, the flags are Warn | Error, value 6; with
            // all three off the result is Unused.
            get {
                ViewState result = ViewState.Unused;
                result = NormalState.IsChecked ? result | ViewState.Normal : result;
                result = WarningState.IsChecked ? result | ViewState.Warn : result;
                result = ErrorState.IsChecked ? result | ViewState.Error : result;
                return result;
            }
        }

        /// <summary>
        /// Maps a status to its flag; Unknown or any other value is never visible.
        /// </summary>
        public static bool IsViewVisiable(Status status, ViewState state)
        {
            bool isVisiable = false;
            switch (status)
            {
                case Status.Error:
                    isVisiable = (state & ViewState.Error) != 0;
                    break;

                case Status.Warn:
                    isVisiable = (state & ViewState.Warn) != 0;
                    break;

                case Status.None:
                    isVisiable = (state & ViewState.Normal) != 0;
                    break;
            }
            return isVisiable;
        }
    }
}

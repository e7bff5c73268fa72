using System;
using Welbetor.Dtm.EddlViewControl.MethodDialog;
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Eddl Method実行クラス
    /// </summary>
    public class MethodWorker
    {
        // DDS Driver instance
        private Welbetor.Dds.Hart.HartManagedManager _ddsDrv;
        // Symbol Name
        private string _symName;

        /// <summary>
        /// Model, type and revision are only passed on to each new MethodDialogView.
        /// </summary>
        private string _model; //Device Model
        private string _devType; //Device Type
        private string _devRev; //Device Revision
        private MethodDialogView _dlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MethodWorker(HartManagedManager dds
            , string symName
            , string model
            , string devType
            , string devRev)
        {
            this._ddsDrv = dds;
            this._symName = symName;
            this._model = model;
            this._devType = devType;
            this._devRev = devRev;
        }

        /// <summary>
        /// メソッドを実行する。
        /// </summary>
        public void StartMethod()
        {
            // Exceptions from the callbacks or the method run are swallowed, so a failing method
            // ends silently.
            try
            {
                // Callbacks must be registered before ExecMethod, because the method calls them
                // while it runs.
                _ddsDrv.CallBackDefine.displayMessage = DisplayMessage;
                _ddsDrv.CallBackDefine.editDeviceValue = EditDeviceValue;
                _ddsDrv.CallBackDefine.selectFromMenu = SelectFromMenu;

                // EDDLメソッドを実行する
                _ddsDrv.ExecMethod(this._symName);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// display dialog box
        /// </summary>
        /// <param name="title">Title of the dialog box</param>
        /// <param name="text">Text string of the message.</param>
        /// <param name="delayTime">millisecond. The minimum time to display the dialog before close.</param>
        /// <param name="bNoAck">0 : wait OK button pushed.  cancel button is not displayed, 1 : don't wait, cancel button is displayed.</param>
        /// <param name="RetVal">return value</param>
        private int DisplayMessage(string title, string text, int delayTime, bool bNoAck, ref int RetVal)
        {
            // A new dialog is built per call and kept in _dlg, replacing the previous one.
            try
            {
                _dlg = new MethodDialogView(this._model, this._devType, this._devRev);
                _dlg.DisplayMessage(title, text, delayTime);
                // Without acknowledge the dialog answers OK by itself after delayTime.
                var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayTime) };
                timer.Tick += (s, e) => { timer.Stop(); _dlg.DialogResult = true; };
                if (bNoAck)
                {
                    timer.Start();
                }
                bool? res = _dlg.ShowDialog();
                timer.Stop();
                // Convert.ToInt32 on bool? gives 1 for true and 0 for false or null, so a closed
                // dialog counts as 0.
                RetVal = Convert.ToInt32(res);
            }
            catch (Exception)
            {

            }
            // If the dialog throws, RetVal keeps the value the caller passed in.
            return RetVal;
        }

        /// <summary>
        /// display dialog box and edit text
        /// </summary>
        /// <param name="title">Title of the dialog box.</param>
        /// <param name="text">Text string of the message.</param>
        /// <param name="vari">Device variable being used.</param>
        /// <param name="val">device variable value.</param>
        /// <param name="unit">Unit Value</param>
        /// <param name="type">Input type</param>
        private int EditDeviceValue(string title, string text, string vari, ref string val, string unit, ushort type)
        {
            // Stays 0 when the dialog throws, which reads the same as a cancel.
            int res = 0;
            try
            {
                _dlg = new MethodDialogView(this._model, this._devType, this._devRev);
                _dlg.EditDeviceValue(title, text, vari, ref val, unit, type);
                bool? retVal = _dlg.ShowDialog();
                // 1 only when the dialog returned true; false or null both give 0.
                res = Convert.ToInt32(retVal);

                // get result from dialog box
                val = (string)(_dlg.GetResult());
            }
            catch (Exception)
            {

            }
            return res;
        }

        /// <summary>
        /// display dialog and select item in list box
        /// </summary>
        /// <param name="title">Title of the dialog box.</param>
        /// <param name="prompt">Text string of the message.</param>
        /// <param name="selectList">Text to display in selection box.</param>
        /// <param name="dwBitValues">The bit value of each selection</param>
        /// <param name="ans">The value of the selection.
        ///      Selection item value is a 1 base index.
        /// warn: However, Eddl Method expects value; a 0 base index.
        /// Selection item value gets a return value at the method, and we can do several calculations.
        /// If this value is directly used in the Eddl Method, a desired value can not be obtained.
        /// So please do return method value(5th argument) "ans + 1". 
        /// </param>
        private int SelectFromMenu(string title, string prompt, string[] selectList, uint[] dwBitValues, ref uint ans)
        {
            // Stays 0 when the dialog throws, the same as a cancel.
            int res = 0;
            try
            {
                _dlg = new MethodDialogView(this._model, this._devType, this._devRev);
                _dlg.SelectFromMenu(title, prompt, selectList, ref ans);
                bool? retVal = _dlg.ShowDialog();
                res = Convert.ToInt32(retVal);

                // set result
                uint i = (uint)(_dlg.GetResult());
                // The dialog result is a 0-based index and ans is returned 1-based; index 2 gives
                // ans 3.
                ans = i + 1;
            }
            catch (Exception)
            {

            }
            return res;
        }
    }
}

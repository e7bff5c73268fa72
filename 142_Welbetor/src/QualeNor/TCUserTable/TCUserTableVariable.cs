/*
 * Reads and writes a device's point table in background-worker steps, and keeps the table's view
 * in step with the device. On a read, each entry of _commDataList is fetched from the device into
 * a dictionary keyed by its Code. The completion handler decodes codes 0 and 1 as X floats, codes
 * 2 and 3 as Y floats and code 4 as the valid point count, then pushes each X/Y pair to
 * _communication. On a write, CanSetItemValue saves the block's current target mode into
 * _targetMode and SetOSMode switches the block to O/S if needed. The point rows are then
 * serialized per Code and written. The completion handler then writes the saved _targetMode back
 * through ResetOSMode, so CanSetItemValue must run before ResetOSMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace QualeNor.TCUserTable
{
    public class TCUserTableVariable : TCUserTableVariableBase
    {
        #region RD processing
        /// <summary>
        /// Holds the target mode bytes read by CanSetItemValue. ResetOSMode writes these same bytes
        /// back, and a failed read may leave the field null.
        /// </summary>
        byte[] _targetMode = new byte[1];
        #endregion



        /// <summary>
        /// Each entry's Code picks how the data is built and decoded: 0 and 1 are 25 X floats, 2
        /// and 3 are 25 Y floats, and 4 is a single valid point byte.
        /// </summary>
        protected List<CommDataInfo> _commDataList = new List<CommDataInfo>();
        /// <summary>
        /// Compared with the first byte of the target mode read from the block.
        /// </summary>
        private static byte MODE_OS =1;
        /// <summary>
        ///     Constructor
        /// </summary>
        public TCUserTableVariable(ITCUserTableCommunicationFunction comm)
            : base(comm)
        {
        }

        /// <summary>
        /// This method reads Common Speicification data of device irregularly.
        /// </summary>
        protected override void bwGetItemValue(object sender, DoWorkEventArgs e)
        {
            // Loading here is paired with UnLoading in the completion handlers.
            _communication.Loading();
            // Keyed by Code, so a duplicate Code makes Add throw. That exception sets e.Error,
            // which the completion handler treats as a failure.
            Dictionary<Byte, byte[]> responses = new Dictionary<byte, byte[]>();

            //read each datas
            foreach (var commData in _commDataList)
            {
                //Parameter Information Read
                byte[] resD = commData.ResponseData;
                // The locals are passed by ref, so if the read replaces resD,
                // commData.ResponseData itself keeps its old array.
                short[] leg = commData.DataLength;
                _communication.CommunincationRead(commData.BlockTag, commData.ParamName, commData.ElementName, ref resD, ref leg);
                // One missing response aborts the whole read, and the null result makes the
                // completion handler show the failure message.
                if (resD == null)
                {
                    responses = null;
                    break;
                }
                responses.Add(commData.Code, resD);
                continue;
            }
            e.Result = responses;
        }

        /// <summary>
        /// This method reads Common Speicification data completed .
        /// </summary>
        protected override void bwGetItemValueCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is read only when DoWork ended without an exception; otherwise the failure
            // path below runs.
            var responses = e.Error == null ? e.Result as Dictionary<Byte, byte[]> : null;
            if (responses == null)
            {
                _communication.UnLoading();
                var msg = "Communcation Failed. Check communication condition.";
                _communication.ShowMessageBox(msg, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            try
            {
                // Stays 5 unless a code 4 response overwrites it.
                int validPoints = 5;
                List<float> valuesX = new List<float>();
                List<float> valuesY = new List<float>();

                //parsing responses and update data member
                foreach (var response in responses)
                {
                    if (response.Key == 0x04)
                    {
                        // Only the first byte of the response is used as the count.
                        validPoints = response.Value[0];
                        //note set
                         _communication.SetSelectedValidPointIndex(validPoints);
                    }
                    else if (response.Key == 0x00 || response.Key == 0x01)
                    {
                        byte[] res = response.Value;
                        int index = 0;
                        // Each response holds 25 big groups of 4 bytes, 100 bytes in all; float i
                        // comes from bytes 4i to 4i+3, so i=3 uses bytes 12 to 15. A shorter array
                        // makes Array.Copy throw, which lands in the catch below.
                        foreach (int i in Enumerable.Range(0, 25))
                        {
                            byte[] floatByte = new byte[4];
                            Array.Copy(res, index, floatByte, 0, 4);
                            floatByte = ConvertIfLittleEndian(floatByte);
                            float f = BitConverter.ToSingle(floatByte, 0);
                            valuesX.Add(f);
                            index += 4;
                        }
                    }
                    else if (response.Key == 0x02 || response.Key == 0x03)
                    {
                        // Same 100-byte decode as the X case, but the values go into valuesY.
                        byte[] res = response.Value;
                        int index = 0;
                        foreach (int i in Enumerable.Range(0, 25))
                        {
                            byte[] floatByte = new byte[4];
                            Array.Copy(res, index, floatByte, 0, 4);
                            floatByte = ConvertIfLittleEndian(floatByte);
                            float f = BitConverter.ToSingle(floatByte, 0);
                            valuesY.Add(f);
                            index += 4;
                        }
                    }
                    else
                    {
                        // Any other code is ignored.
                        continue;
                    }
                }

                //note set
                for (int i = 0; i < valuesX.Count();i++ )
                {
                    // Pairs X and Y by index, with values taken in the order the dictionary yields
                    // them. If valuesY has fewer entries than valuesX, the indexer throws and the
                    // catch shows the failure message.
                    _communication.SetDeviceValue(i, valuesX[i], valuesY[i]);
                    _communication.UpdateState(i);
                }

            }
            catch
            {
                _communication.UnLoading();
                var msg = "Communcation Failed. Check communication condition.";
                _communication.ShowMessageBox(msg, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The view is refreshed only after every pair has been set.
            _communication.UpdateView();
            _communication.UnLoading();
        }

        /// <summary>
        /// Calls when command of common data set executed.wirte all parameter for the table information to device
        /// </summary>
        protected override void bwSetItemValue(object sender, DoWorkEventArgs e)
        {

            _communication.Loading();
            // CanSetItemValue also stores the current mode in _targetMode. If the block is already
            // O/S, no switch happens and the later reset writes O/S back.
            bool canSet = CanSetItemValue();
            if (!canSet)
            {
                var OSMode = SetOSMode();
                if (!OSMode)
                {
                    // A cancel tells the completion handler that switching to O/S failed, so it
                    // skips the mode reset.
                    e.Cancel = true;
                    return;
                }
            }
            try
            {
                Dictionary<Byte, byte[]> responses = new Dictionary<byte, byte[]>();
                int validPoints = _communication.GetValidPoint();
                List<float> temp_x = new List<float>();
                List<float> temp_y = new List<float>();
                List<float> emf_x = new List<float>();
                List<float> emf_y = new List<float>();
                //Get ViewModel Temperature,EMF datas based on Point Table.
                foreach (var item in _communication.PointParameterList)
                {
                    // Rows numbered 25 or below fill the _x lists, and later rows fill the _y
                    // lists. Read-only rows send 0, and an EditValue that is not a boxed float
                    // throws InvalidCastException, which the catch turns into a null result.
                    if (item.No <= 25)
                    {
                        if(item.IsReadOnly)
                        {
                            temp_x.Add(0);
                            emf_x.Add(0);
                        }
                        else
                        {
                            temp_x.Add((Single)item.PointX.EditValue);
                            emf_x.Add((Single)item.PointY.EditValue);
                        }
                    }
                    else
                    {
                        if (item.IsReadOnly)
                        {
                            temp_y.Add(0);
                            emf_y.Add(0);
                        }
                        else
                        {
                            temp_y.Add((Single)item.PointX.EditValue);
                            emf_y.Add((Single)item.PointY.EditValue);
                        }
                    }
                }

                foreach (var commData in _commDataList)
                {
                    byte[] sendData = null;  // work to store data
                    switch (commData.Code)
                    {
                        // Each float becomes 4 bytes from BitConverter.GetBytes, passes through
                        // ConvertIfLittleEndian and is flattened in order, so 25 floats give 100
                        // bytes. Code 1 sends temp_y, the temperatures of rows after 25.
                        case 0:
                            //Temperature
                            sendData = temp_x.Select(p => new { p, data = (ConvertIfLittleEndian(BitConverter.GetBytes(p))) }).Select(p => p.data).SelectMany(tmp => tmp, (tmp, tmp_x) => tmp_x).ToArray();
                            break;
                        case 1:
                            //Temperatureset(Converted)
                            sendData = temp_y.Select(p => new { p, data = ConvertIfLittleEndian(BitConverter.GetBytes(p)) }).Select(p => p.data).SelectMany(tmp => tmp, (tmp, tmp_x) => tmp_x).ToArray();
                            break;
                        case 2:
                            //EMF setting
                            sendData = emf_x.Select(p => new { p, data = ConvertIfLittleEndian(BitConverter.GetBytes(p)) }).Select(p => p.data).SelectMany(tmp => tmp, (tmp, tmp_x) => tmp_x).ToArray();
                            break;
                        case 3:
                            //EMFset(Converted)
                            sendData = emf_y.Select(p => new { p, data = ConvertIfLittleEndian(BitConverter.GetBytes(p)) }).Select(p => p.data).SelectMany(tmp => tmp, (tmp, tmp_x) => tmp_x).ToArray();
                            break;
                        case 4:
                            //Valid Points
                            sendData = new Byte[1];
                            // Goes through the decimal string, so 30 gives "30" and then 0x1E. A
                            // count above 255 throws OverflowException, which the catch turns into
                            // a null result.
                            sendData[0] = Byte.Parse(validPoints.ToString());
                            break;
                    }
                    // The length sent is DataLength[0], whatever sendData.Length is.
                    int resW = _communication.CommunincationWrite(
                        commData.BlockTag,
                        commData.ParamName,
                        commData.ElementName,
                        sendData,
                        commData.DataLength[0]);
                    // A nonzero result stops at the first failed write, and writes that already
                    // succeeded stay on the device.
                    if (resW != 0)
                    {
                        responses = null;
                        break;
                    }
                    responses.Add(
                        commData.Code,
                        sendData);
                    continue;
                }
                e.Result = responses;
            }
            catch
            {
                // Any exception gives a null result, so the completion handler still restores the
                // block mode.
                e.Result = null;
            }

        }

        /// <summary>
        /// Calls when command of common data set completed.
        /// </summary>
        protected override void bwSetItemValueCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled only when the switch to O/S failed, so there is no mode to restore.
            if (e.Cancelled)
            {
                _communication.UnLoading();
                var msg = "Pre-processing of Block Mode failed. Check communication condition.";
                _communication.ShowMessageBox(msg, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (e.Result == null)
            {
                // Restores the mode even after a failed write, and the outcome of this reset is
                // not checked.
                ResetOSMode();
                _communication.UnLoading();
                var msg = "Communcation Failed. Check communication condition.";
                _communication.ShowMessageBox(msg, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //Set Block Mode to original mode
            if (!ResetOSMode())
            {
                _communication.UnLoading();
                var msg = "Post-processing of Block Mode failed. Check communication condition.";
                _communication.ShowMessageBox(msg, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The values are read again only after the original mode has been written back.
            GetVariableData();
        }

        /// <summary>
        /// (For block becomes O/S mode) It is determined whether communications send is possible
        /// </summary>
        protected override bool CanSetItemValue()
        {
            // Asks for a one-byte read of the block's target mode.
            short[] legT = new short[1];
            legT[0] = 1;
            _targetMode = new Byte[1];

            _communication.CommunincationRead("STB", "MODE_BLK", "TARGET", ref _targetMode, ref legT);


            // A failed read returns false just like a mode other than O/S. In both cases the
            // caller attempts SetOSMode.
            if (_targetMode == null)
            {
                return false;
            }    

            if (_targetMode[0] != MODE_OS)
            {
                return  false;
            }
            return true;
        }

        /// <summary>
        /// Block Mode set to O/S mode.
        /// </summary>
        protected bool SetOSMode()
        {
            byte[] res = new byte[1];
            res[0] = MODE_OS;
            // A return of 0 means the write succeeded.
            int retor = _communication.CommunincationWrite("STB", "MODE_BLK", "TARGET", res, 1);
            if (retor != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Block Mode set to original mode.
        /// </summary>
        protected bool ResetOSMode()
        {
            //Set Block Mode to original mode
            if (_targetMode == null)
            {
                // Null means the mode read failed, so there is nothing to write back.
                return false;
            }
            else
            {
                int retor = _communication.CommunincationWrite("STB", "MODE_BLK", "TARGET", _targetMode, 1);

                if (retor != 0)
                {
                    //Communication processing when an error occurs
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}

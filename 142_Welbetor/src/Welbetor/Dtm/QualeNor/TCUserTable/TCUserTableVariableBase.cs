/*
 * Reads and writes a 50-point table on the device as 5 groups of 10 points, using
 * BackgroundWorkers so the exchanges run off the calling thread. A read sends command 0xAD once
 * per group and the completion handler decodes big-endian floats into the points. A write first
 * checks the write_protect item, then sends one 0xAE packet per group; once every group succeeds,
 * it starts a fresh read. Loading is called in each DoWork handler and UnLoading on each
 * completion path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class TCUserTableVariableBase
    {
        protected readonly ITCUserTableCommunicationFunction _communication;

        public TCUserTableVariableBase( ITCUserTableCommunicationFunction comm )
        {
            _communication = comm;
        }

        public virtual void GetVariableData()
        {
            // When the status is false nothing is started and no message is shown.
            if ( !_communication.GetCommunicationStatus() ){return;}

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += bwGetItemValue;
            bw.RunWorkerCompleted += bwGetItemValueCompleted;
            // When this is started from the UI thread, the completed handler runs back on that
            // thread, where the message boxes and view updates happen.
            bw.RunWorkerAsync();
        }

        public virtual void SetVariableData()
        {
            if ( !_communication.GetCommunicationStatus() ){return;}

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += bwSetItemValue;
            bw.RunWorkerCompleted += bwSetItemValueCompleted;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Only 0x00 yields true; every other code, whether listed or not, yields false.
        /// </summary>
        public virtual bool CommunicationErrorCheck( byte responseCode )
        {
            bool ret = true;

            switch ( responseCode )
            {
             	case 0x00:
					ret = true;
             		break;
             	case 0x02:
					ret = false;
             		break;
             	case 0x03:
					ret = false;
             		break;
             	case 0x04:
					ret = false;
             		break;
             	case 0x05:
					ret = false;
             		break;
             	case 0x10:
					ret = false;
             		break;
             	case 0x20:
					ret = false;
             		break;
             	default:
					ret = false;
             		break;
             }
            
            return ret;
        }

		#region background worker process
		protected virtual void bwGetItemValue( object sender, DoWorkEventArgs e )
		{
            _communication.Loading();
            Dictionary<byte, byte[]> results = new Dictionary<byte, byte[]>();
            
            // The foreach converts each int to byte explicitly; the values 0 to 4 fit.
            foreach( byte n in Enumerable.Range( 0, 5 ) )
            {
                byte[] groupNoData = new byte[] { n };

                byte[] res = _communication.CommunicationDevice( 0xAD, groupNoData );
                // The first null reply discards all results and skips the remaining groups.
                if ( res == null ) { results = null; break; }
                results.Add( n, res );
            }

            e.Result = results;
        }

		protected virtual void bwGetItemValueCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
            // Reading e.Result after a worker exception would throw, so the error case is folded
            // into null.
            Dictionary<byte, byte[]> ret = e.Error == null ? e.Result as Dictionary<byte, byte[]> : null;
            if ( ret == null )
            {
                _communication.UnLoading();
                string message = "Communcation Failed. Check communication condition.";
                _communication.ShowMessageBox( message, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Hand );
                return;
            }

            try
            {
                int validPointIndex = 0x05;
                foreach (KeyValuePair<byte, byte[]> res in ret)
                {
                    if (res.Key != 0x04) { continue; }
                    // Byte 3 of the group 4 reply is taken as the selected valid-point index.
                    validPointIndex = (int)res.Value[3];
                    _communication.SetSelectedValidPointIndex( validPointIndex );
                }

                foreach( KeyValuePair<byte, byte[]> res in ret )
                {
                    byte[] data = res.Value;

                    List<float> xValues = new List<float>();
                    // Reply layout: 10 X floats at bytes 4–43, then 10 Y floats at 44–83; a
                    // shorter reply makes Array.Copy throw, which the catch reports as a failure.
                    int startIndex = 4;
                    foreach ( int i in Enumerable.Range( 0, 10 ) )
                    {
                        byte[] tmp = new byte[4];
                        Array.Copy( data, startIndex, tmp, 0, 4 );
                        tmp = ConvertIfLittleEndian( tmp );
                        float val = BitConverter.ToSingle( tmp, 0 );
                        xValues.Add( val );
                        startIndex += 4;
                    }

                    List<float> yValues = new List<float>();
                    foreach ( int i in Enumerable.Range( 0, 10 ) )
                    {
                        byte[] tmp = new byte[4];
                        Array.Copy( data, startIndex, tmp, 0, 4 );
                        tmp = ConvertIfLittleEndian( tmp );
                        float val = BitConverter.ToSingle( tmp, 0 );
                        yValues.Add( val );
                        startIndex += 4;
                    }

                    // Group k fills points k*10 to k*10+9; for example, group 2 fills 20–29.
                    int no = res.Key * 10;
                    int xIndex = 0; int yIndex = 0;
                    foreach ( int i in Enumerable.Range( no, 10 ) )
                    {
                        _communication.SetDeviceValue( i, xValues[xIndex], yValues[yIndex] );
                        _communication.UpdateState( i );
                        xIndex++; yIndex++;
                    }
                }
            }
            catch ( Exception )
            {
                // Points decoded before the failure keep their new values, but UpdateView is
                // skipped.
                _communication.UnLoading();
                string message = "Communcation Failed. Check communication condition.";
                _communication.ShowMessageBox( message, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Hand );
                return;
            }

            _communication.UpdateView();
            _communication.UnLoading();
		}

		protected virtual void bwSetItemValue( object sender, DoWorkEventArgs e )
		{
			_communication.Loading();
            
			//  書き込み可能かどうか
			bool canSetItemValue = CanSetItemValue();
			// A true flag from CanSetItemValue cancels the write; the completed handler then shows
			// the write-protect message.
			if ( canSetItemValue ){ e.Cancel = true; return; }

			try
			{
				Dictionary<byte, byte[]> results = new Dictionary<byte, byte[]>();
                int validPoint = _communication.GetValidPoint();
                // Advances by 10 per group, so group n reads PointParameterList entries n*10 to
                // n*10+9; a list shorter than 50 throws, and the catch turns that into a failure.
                int startIndex = 0;
				foreach ( int n in Enumerable.Range( 0, 5 ) )
				{
					List<float> xValues = new List<float>();
					List<float> yValues = new List<float>();
                    byte groupNumber = byte.Parse( n.ToString() );
					foreach ( int i in Enumerable.Range( startIndex, 10 ) )
					{
						PointParameterViewModel point = _communication.PointParameterList[i];
						if ( point.IsReadOnly )
						{
							// Read-only points are sent as 0.0 for both axes.
							xValues.Add( 0.0f ); yValues.Add( 0.0f ); continue;
						}
						xValues.Add( (float)point.PointX.EditValue ); yValues.Add( (float)point.PointY.EditValue );
					}

                    // Packet: group number, a byte that carries the valid-point count only for
                    // group 4 and is 0 otherwise, then 40 bytes of X and 40 of Y, 82 bytes in all.
                    byte[] headerData = new byte[2];
                    headerData[0] = byte.Parse( n.ToString() );
                    if ( groupNumber == 4 )
                    {
                        // byte.Parse throws for counts outside 0–255, which ends as a
                        // communication failure.
                        headerData[1] = byte.Parse( validPoint.ToString() );
                    }
                    else
                    {
                        headerData[1] = 0x00;
                    }
                    // Each float becomes 4 bytes, reversed to big-endian on little-endian hosts,
                    // then all are flattened in point order.
                    byte[] xValueData = xValues.Select(p => new { data = p, tmp = ConvertIfLittleEndian( BitConverter.GetBytes(p) ) })
                                               .Select(p => p.tmp)
                                               .SelectMany(tmp => tmp, (tmp, tmp_x) => tmp_x)
                                               .ToArray();
                    byte[] yValueData = yValues.Select(p => new { data = p, tmp = ConvertIfLittleEndian( BitConverter.GetBytes( p ) ) })
                                               .Select(p => p.tmp)
                                               .SelectMany(tmp => tmp, (tmp, tmp_y) => tmp_y)
                                               .ToArray();
                    byte[] sendheaderPlusXdata = headerData.Concat(xValueData).ToArray();

                    byte[] sendPointData = sendheaderPlusXdata.Concat(yValueData).ToArray();

                    byte[] res = _communication.CommunicationDevice( 0xAE, sendPointData );
                    if ( res == null ) { results = null; break; }
                    results.Add( groupNumber, res );
                    startIndex += 10;
                }
        		e.Result = results;
			}
			catch(Exception)
			{
				// Any exception, including a bad index or parse, becomes a null result and the
				// failure message.
				e.Result = null;
			}
		}

		/// <summary>
		/// On success, UnLoading is not called here; the follow-up read started by GetVariableData
		/// ends the loading state in its own completed handler.
		/// </summary>
		protected virtual void bwSetItemValueCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			if ( e.Cancelled )
			{
				//  結果
				_communication.UnLoading();
				string message = "Write Protect Mode.";
				_communication.ShowMessageBox( message, "TC User Table", 
						MessageBoxButton.OK, MessageBoxImage.Exclamation );
                return;
			}
			
			Dictionary<byte, byte[]> ret = e.Result as Dictionary<byte, byte[]>;
			if ( ret == null )
			{
				//  結果
				_communication.UnLoading();
				string message = "Communcation Failed. Check communication condition.";
				_communication.ShowMessageBox( message, "TC User Table", 
						MessageBoxButton.OK, MessageBoxImage.Hand );
                return;
			}

			//  値夜取得を行う
			GetVariableData();
		}
		#endregion

        /// <summary>
        /// Reverses the given array in place and returns that same array, so the caller's buffer is
        /// changed too.
        /// </summary>
        protected virtual byte[] ConvertIfLittleEndian( byte[] data )
        {
            if ( BitConverter.IsLittleEndian ) { Array.Reverse( data ); }
            return data;
        }

		/// <summary>
		/// Returns true only when the first byte of the write_protect value is non-zero; a null
		/// answer or any exception while reading the flag gives false.
		/// </summary>
		protected virtual bool CanSetItemValue()
		{
			bool ret = false;
			
			var readTags = new List<string>(){"write_protect"};
			var ans = _communication.GetItemValue( readTags );
			if ( ans == null ){ return false; }
			
			try
			{
				ret = BitConverter.ToBoolean( ans["write_protect"], 0 );
			}
			catch(Exception)
			{
				ret = false;
			}

			return ret;
		}
    }
}

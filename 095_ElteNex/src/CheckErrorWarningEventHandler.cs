/*
 * Defines the delegate and event data CheckErrorWarning uses to report whether its normal and
 * warning check boxes are checked when one changes.
 */
using System;
using System.Windows.Forms;

namespace ElteNex
{
	public delegate void CheckErrorWarningEventHandler(object sender,CheckErrorWarningEventArgs args);

	public class CheckErrorWarningEventArgs:EventArgs
	{
		private bool m_bCheckNormal;
		private bool m_bCheckWarning;
		private bool m_bCheckError;
		public CheckErrorWarningEventArgs(bool bCheckNormal, bool bCheckWarning)
		{
			m_bCheckNormal = bCheckNormal;
			m_bCheckWarning = bCheckWarning;
		}

		/// <summary>
		/// The setter lets a handler change the value that later handlers of the same raise will
		/// see.
		/// </summary>
		public bool isCheckNormal 
		{
			get{return m_bCheckNormal;}
			set{m_bCheckNormal=value;}
		}
		public bool isCheckWarning
		{
			get{return m_bCheckWarning;}
			set{m_bCheckWarning=value;}
		}
	}
}

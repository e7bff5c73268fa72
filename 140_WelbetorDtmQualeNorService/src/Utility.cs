using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Welbetor.Dtm.QualeNor.Service
{
    #region class CommunicationData : ICommunicationData

    /// <summary>
    /// Carries one command exchange: the command number, request bytes, request and reply packet
    /// lists, and whether the byte order is reversed. ReplyData is not set here and stays null
    /// until assigned.
    /// </summary>
    public class CommunicationData : ICommunicationData
    {
        short cmd;
        byte[] requestData;
        byte[] replyData;

        ArrayList requestPaket;
        ArrayList replyPaket;

        bool reverseByteOrderFlag;

        public CommunicationData(short _cmd, byte[] _requestData, ArrayList _requestPaket, ArrayList _replyPaket, bool _reverseByteOrderFlag = false)
        {
            cmd = _cmd;
            requestData = _requestData;
            requestPaket = _requestPaket;
            replyPaket = _replyPaket;
            reverseByteOrderFlag = _reverseByteOrderFlag;
        }

        public short Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }

        public byte[] RequestData
        {
            get { return requestData ; }
            set { requestData = value; }
        }

        public byte[] ReplyData
        {
            get { return replyData ; }
            set { replyData = value; }
        }

        public ArrayList RequestPaket
        {
            get { return requestPaket ; }
            set { requestPaket = value; }
        }

        public ArrayList ReplyPaket
        {
            get { return replyPaket; }
            set { replyPaket = value; }
        }

        public bool ReverseByteOrderFlag
        {
            get { return reverseByteOrderFlag; }
            set { reverseByteOrderFlag = value; }
        }
    }


    #endregion
    #region class DelegateCommand : ICommand

	/// <summary>
	/// Parameterless WPF command. CanExecuteChanged is routed to CommandManager.RequerySuggested,
	/// so WPF re-queries CanExecute on its own input events and no manual raise is needed.
	/// </summary>
	public sealed class DelegateCommand : ICommand
	{
		private Action _execute ;
        private Func<bool> _canExecute ;

        /// <param name="execute">Delegated Function that the command will execute</param>
		public DelegateCommand(Action execute)
			: this(execute, ()=>true)
		{ }

        /// <param name="execute">Delegated Function that the command will execute</param>
        /// <param name="canExecute">Predicate</param>
		public DelegateCommand(Action execute, Func<bool> canExecute)
		{
			_execute = execute ;
            _canExecute = canExecute ;
		}
		public bool CanExecute()
		{ return _canExecute() ; } 


		public void Execute()
		{ _execute() ; }


		public event EventHandler CanExecuteChanged
		{
            // RequerySuggested keeps only weak references to handlers, so a subscriber must hold
            // its own reference to stay attached.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; } 
		}

        /// <summary>
        /// The command parameter from the binding is ignored by this command.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        { return CanExecute(); }


        void ICommand.Execute(object parameter)
        { Execute();  }
	}
    #endregion
	#region class DelegateCommand<T> : ICommand

	/// <summary>
	/// Command whose parameter is cast to T. A null parameter becomes default(T) for value types,
	/// so binding without a CommandParameter does not throw.
	/// </summary>
	public sealed class DelegateCommand<T> : ICommand
	{
		/// <summary>
		/// Computed once per closed generic type, so Cast does not reflect on every call.
		/// </summary>
		private static readonly bool IS_VALUE_TYPE = typeof(T).IsValueType ;
		private Action<T> _execute ;
        private Func<T, bool> _canExecute ;
        

        /// <param name="execute">Delegated Function that the command will execute</param>
        public DelegateCommand(Action<T> execute)
			: this(execute, (T o)=>true)
		{ }

        /// <param name="execute">Delegated Function that the command will execute</param>
        /// <param name="canExecute">Predicate</param>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
		{
			_execute = execute ;
            _canExecute = canExecute ;
		}

        public bool CanExecute(T parameter)
		{ return _canExecute(parameter); } 


		public void Execute(T parameter)
		{ _execute(parameter); }


		public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        bool ICommand.CanExecute(object parameter)
        { return CanExecute(Cast(parameter)); }


        void ICommand.Execute(object parameter)
        { Execute(Cast(parameter));  }


		T Cast(object parameter)
		{
			if (parameter == null
				&& IS_VALUE_TYPE)
				return default(T);
			// Throws InvalidCastException if the bound parameter is not a T, and this also happens
			// inside CanExecute.
			return (T)parameter;
		}
	}
    #endregion
    #region class MemInputValidaionRule : ValidationRule

    /// <summary>
    /// Accepts any text that parses as a base-16 Int32, for example "1F" or "7FFFFFFF". A null
    /// value throws on ToString and is reported as invalid.
    /// </summary>
    class MemAddressInputRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            try
            {
                Convert.ToInt32(value.ToString(), 16);
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Value is not a valid hex number.");
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Accepts a memory length of 1 to 4 only. Text outside 0..255 fails to parse as a byte and
    /// gets the numeric message, not the range message.
    /// </summary>
    class MemLengthInputRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            byte memLength = 0;
            try
            {
                memLength = byte.Parse(value.ToString());
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Value is not a valid numeric.");
            }

            //can be only from 1 to 4
            if ((memLength < 1) || (memLength > 4))
                return new ValidationResult(false, "Please enter a number from 1 to 4.");

            return ValidationResult.ValidResult;
        }
    }
    #endregion
    #region class ByteEqualityComparer : IEqualityComparer<byte[]>

    //How to use ByteEqualityComparer <byte[]> for keys?
    //var comparer = new ByteEqualityComparer();    (you could make this static somewhere for easy reuse)
    //var dict = new Dictionary<byte[], object>(comparer);
    
	public class ByteEqualityComparer : IEqualityComparer<byte[]>
	{
		/// <summary>
		/// Compares byte by byte so that arrays with the same content are equal keys. A null
		/// argument throws here, while GetHashCode maps null to 0.
		/// </summary>
		public bool Equals(byte[] x, byte[] y)
		{
			if (x.Length != y.Length) return false;
			for (int i = 0 ; i < x.Length ; i++)
				if (x[i] != y[i]) return false;
			return true;
		}

        //Also note that the dictionary requires that you provide an equality comparer that can do non-zero hashes for less convenient keys 
        //(namely byte[]). The hash also should use all of the data. Equals and GetHashCode must agree, or it will all go horribly wrong. 
        //The first of these is entirely optional; you can provide your own implementation.
		public int GetHashCode(byte[] obj)
		{
			if (obj == null) return 0;
			// The length seeds the hash so that arrays differing only in trailing zeros still hash
			// apart, for example {0} gives 257 and {0,0} gives 198147.
			int offset = obj.Length, result = offset +1;
			while (--offset >= 0)
			{    // note: not hugely happy about this; frequent collisions on sequential lists
				// unchecked lets the multiply wrap around instead of throwing in a checked build.
				// Bytes are folded from last to first.
				result = unchecked(result * 257);
				result ^= obj[offset];
			}
			return result;
		}
	}
    #endregion

    #region AddressVariablePair
    /// <summary>
    /// Pairs a memory address with its display label.
    /// </summary>
    public class AddressVariablePair
    {
        public int Addr;
        public string Label;
        public AddressVariablePair(int argAddr, string argLabel)
        {
            this.Addr = argAddr;
            this.Label = argLabel;
        }
    }
    #endregion
}

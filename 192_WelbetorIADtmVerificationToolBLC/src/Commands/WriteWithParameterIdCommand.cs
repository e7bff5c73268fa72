using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands {
	/// <summary>
	/// THe Hart Command for Write Action According to ParameterID
	/// </summary>
    public class WriteWithParameterIdCommand : HartWriteCommand {
		/// <summary>
		/// The default is true, so value bytes are reversed unless the constructor says otherwise.
		/// </summary>
		private bool bytesReverse = true;

		/// <summary>
		/// Gets or sets the parameter id.
		/// </summary>
		/// <value>
		/// The parameter id.
		/// </value>
		public ushort ParameterId { get; private set; }

		/// <summary>
		/// Gets or sets the write value.
		/// </summary>
		/// <value>
		/// The write value.
		/// </value>
		public DataValue WriteValue { get; set; }

		/// <summary>
		/// Gets a value indicating whether [bytes reverse].
		/// </summary>
		/// <value>
		/// <c>true</c> if [bytes reverse]; otherwise, <c>false</c>.
		/// </value>
		public bool BytesReverse {
			get { return bytesReverse; }
			private set { bytesReverse = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WriteWithParameterIdCommand"/> class.
		/// </summary>
		/// <param name="symbolId">The symbol id.</param>
		/// <param name="parameterId">The parameter id.</param>
		public WriteWithParameterIdCommand( string symbolId, ushort parameterId, bool reverse = true )
			: base( symbolId ) {
			ParameterId = parameterId;
			BytesReverse = reverse;
		}

		public override bool SetValue( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			// A null value is ignored and the previous WriteValue stays. The call still returns
			// true.
			if( value != null ) {
				WriteValue = value;
			}

			return true;
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData() {
			List<byte> pbuf = new List<byte>();

			// The id comes first, reversed from host order. Then come the value bytes, reversed
			// when BytesReverse is set. For example, id 0x0102 with value {A, B} and reversing
			// gives 01 02 B A on a little-endian host.
			pbuf.AddRange( BitConverter.GetBytes( ParameterId ).Reverse().ToArray() );
			byte[] pval = ( WriteValue as BinaryByteArrayValue ).Value;
			pbuf.AddRange( this.BytesReverse ? pval.Reverse() : pval );

			return new BinaryByteArrayValue( pbuf.ToArray() );
		}

		public override bool ParseResponseData( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			bool rst = true;
			// A null reply, or one of two bytes or fewer, counts as a failed write.
			if( value != null ) {
				BinaryByteArrayValue val = new BinaryByteArrayValue( ( value as BinaryByteArrayValue ).Value );
				if( val == null ) {
					rst = false;
				} else if( val.Value.Count() <= 2 ) {
					rst = false;
				}
			} else {
				rst = false;
			}

			return rst;
		}

    }
}

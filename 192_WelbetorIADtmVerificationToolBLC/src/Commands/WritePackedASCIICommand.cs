/*
 * Builds the write payload for a packed-ASCII parameter. The constructor fixes the packed byte
 * length, SetValue turns a byte array or string into WriteValue, and GetSendData copies those
 * bytes out. SetValue must succeed before GetSendData, because GetSendData reads WriteValue
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands {

	/// <summary>
	/// The Hart command for write Packed ASCII
	/// </summary>
    public class WritePackedASCIICommand : HartWriteCommand {
		private int packedLength;
		private int inputStringLength;

		/// <summary>
		/// Gets or sets the write value.
		/// </summary>
		/// <value>
		/// The write value.
		/// </value>
		public DataValue WriteValue { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WritePackedASCIICommand"/> class.
		/// </summary>
		/// <param name="symbolId">The symbol id.</param>
		/// <param name="packedLength">Length of the packed.</param>
		public WritePackedASCIICommand( string symbolId, int packedLength )
			: base( symbolId ) {
			// The length must be a nonzero multiple of 3, since every 3 packed bytes stand for 4
			// input characters. For example, 6 passes, while 0 or 7 throws.
			if( packedLength == 0 || packedLength % 3 != 0 ) {
				throw new ArgumentOutOfRangeException( "packedLength" );
			}

			this.packedLength = packedLength;
			// This is the character count that strings are fitted to. For example, a packedLength
			// of 6 gives 8.
			this.inputStringLength = ( packedLength / 3 ) * 4;
		}

		public override bool ParseResponseData( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			// Any response is treated as success.
			return true;
		}

		public override bool SetValue( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			bool rst = false;
			if( value is BinaryByteArrayValue ) {
				BinaryByteArrayValue bin = ( value as BinaryByteArrayValue );
				if( bin != null && bin.Value != null ) {
					// Raw bytes are taken as already packed, so only an exact length is accepted.
					// Otherwise WriteValue keeps its earlier value.
					rst = bin.Value.Length == packedLength;
					if( rst ) {
						WriteValue = new BinaryByteArrayValue( bin.Value );
					}
				}
			} else if( value is StringValue ) {
				StringValue str = ( value as StringValue );
				if( str != null && str.Value != null ) {
					string val = str.Value;
					// Longer text is cut and shorter text is padded with spaces, so the packer
					// always gets exactly inputStringLength characters. For example, "AB" becomes
					// "AB" plus 6 spaces when the length is 8.
					if( val.Length > this.inputStringLength ) {
						val = val.Substring( 0, this.inputStringLength );
					} 

					StringBuilder sb = new StringBuilder();
					sb.Append( val );
					while( sb.Length < this.inputStringLength ) {
						sb.Append( " " );
					}
					WriteValue = new BinaryByteArrayValue( PackedASCIIConverter.PackAsciiString( sb.ToString() ) );
					rst = true;
				}
			}
			return rst;
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData() {
			List<byte> pbuf = new List<byte>();

			pbuf.AddRange( ( WriteValue as BinaryByteArrayValue ).Value );

			return new BinaryByteArrayValue( pbuf.ToArray() );
		}
    }
}

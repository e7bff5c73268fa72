using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands {
	/// <summary>
	/// The Hart Command for Write Service Model
	/// </summary>
    public class WriteServiceModelCommand : HartWriteCommand {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WriteServiceModelCommand"/> class.
		/// </summary>
		/// <param name="symbolId">The symbol id.</param>
		public WriteServiceModelCommand( string symbolId )
			: base( symbolId ) {
			
		}

		/// <summary>
		/// Gets or sets the service mode
		/// </summary>
		/// <value>
		/// The write value.
		/// </value>
		public DataValue Value { get; set; }

		public override bool SetValue( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			// A null value is ignored and the earlier Value is kept. The call still reports true.
			if(value != null){
				Value = value;
			}
			return true;
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData() {
			List<byte> pbuf = new List<byte>();

			// The stored bytes are sent as they are, with no id prefix and no reversal.
			pbuf.AddRange( ( Value as BinaryByteArrayValue ).Value );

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

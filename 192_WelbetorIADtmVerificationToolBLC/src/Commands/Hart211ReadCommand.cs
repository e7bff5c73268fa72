using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands {
	/// <summary>
	/// The Hart Command for Vendor-Specific Command
	/// </summary>
    public class Hart211ReadCommand : HartReadCommand {

		/// <summary>
		/// Gets or sets the parameter ids.
		/// </summary>
		/// <value>
		/// The parameter ids.
		/// </value>
		public List<ushort> ParameterIds { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Hart211ReadCommand"/> class.
		/// </summary>
		/// <param name="symbolId">The symbol id.</param>
		/// <param name="parameterIds">The parameter ids.</param>
		public Hart211ReadCommand( string symbolId, List<ushort> parameterIds )
			: base( symbolId ) {
			ParameterIds = parameterIds;
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData() {
			List<byte> pbuf = new List<byte>();

			// Each id contributes two bytes, reversed from the host order. On a little-endian host
			// this gives high byte first, so 0x1234 becomes 12 34. An empty list gives an empty
			// payload.
			foreach( var pid in ParameterIds ) {
				pbuf.AddRange( BitConverter.GetBytes( pid ).Reverse() );
			}

			return new BinaryByteArrayValue( pbuf.ToArray() );
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ParseResponseData( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			
			Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue rst = null;
			rst = value;

			// A reply of two bytes or fewer carries no data and yields null. Longer replies are
			// passed through as received.
			if( rst != null ) {
				BinaryByteArrayValue val = new BinaryByteArrayValue( (value as BinaryByteArrayValue).Value );
				if( val == null ) {
					rst = null;
				} else if( val.Value.Count() <= 2 ) {
					rst = null;
				}
			}

			return rst;
		}
    }
}

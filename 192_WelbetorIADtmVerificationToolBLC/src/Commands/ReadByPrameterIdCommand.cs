using System;
using System.Linq;
using System.Text;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands {
	/// <summary>
	/// The Hart Command when Read By Prameter
	/// </summary>
    public class ReadByPrameterIdCommand : HartReadCommand {

		/// <summary>
		/// Gets or sets the parameter id.
		/// </summary>
		/// <value>
		/// The parameter id.
		/// </value>
		public ushort ParameterId { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ReadByPrameterIdCommand"/> class.
		/// </summary>
		/// <param name="symbolId">The symbol id.</param>
		/// <param name="parameterId">The parameter id.</param>
		public ReadByPrameterIdCommand( string symbolId, ushort parameterId )
			: base( symbolId ) {
			ParameterId = parameterId;
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData() {
			// The id is sent as two bytes, reversed from the host order. On a little-endian host,
			// 0x0102 goes out as 01 02.
			return new BinaryByteArrayValue( BitConverter.GetBytes( ParameterId ).Reverse().ToArray() );
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ParseResponseData( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue rst = null;
			rst = value;
			
			// Only binary replies longer than two bytes are kept. Non-binary values and short
			// replies both yield null.
			if( rst != null ) {
				if( value is BinaryByteArrayValue ) {
					BinaryByteArrayValue val = new BinaryByteArrayValue(( value as BinaryByteArrayValue ).Value);
					if( val == null ) {
						rst = null;
					} else if( val.Value.Count() <= 2 ) {
						rst = null;
					}
				} else {
					rst = null;
				}
			}

			return rst;
		}
    }
}

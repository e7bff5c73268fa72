using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	///  The Request Handler of Read Write protect
	/// </summary>
    public class HartReadWriteProtectRequestHandler : ReadWriteProtectRequestHandler  {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartReadWriteProtectRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartReadWriteProtectRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

    }
}

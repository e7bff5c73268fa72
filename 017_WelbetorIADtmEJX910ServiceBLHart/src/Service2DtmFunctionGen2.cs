using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters;
using Welbetor.IA.Service.BL.Hart;
using Welbetor.IA.Service.Datatypes;


namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart
{
	/// <summary>
	/// Calls the DTM Service function
	/// </summary>
	public class Service2DtmFunctionGen2 : Service2DtmFunction
	{
		/// <summary>
		///  This Method initializes the parameters and the parameter access of the Service Function
		/// </summary>
		public override void Initialize(IFunctionAdaptor functionComponent)
		{
            base.Initialize(functionComponent);
            // Runs after base.Initialize so these Gen2 parameters replace whatever the base set
            // up; calling base afterwards could overwrite them.
            serviceDtmFunction.Parameters = new Service2ParametersGen2().GetParameters();
            // Parameter access reads the device over HART using only the Gen2 read command set.
            serviceDtmFunction.ParameterAccess = new HartParameterAccess(functionComponent, new Service2ReadCommandsGen2().GetReadCommands());      
		}
    }

}

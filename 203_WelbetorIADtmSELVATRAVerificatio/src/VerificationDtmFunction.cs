/*
 * Connects the HART verification function to the advanced-function base class. Initialize gives a
 * shared parameter accessor a command-based parameter access and a dataset access, both built from
 * the function adaptor. The accessor, the message handler manager and the parameter provider are
 * each created lazily on first read and then reused for the life of this object. The handler
 * manager is built from the other two. HartParameterProvider answers lookups by parameter ID over
 * a parameter list.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Tables;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using System.Collections.Generic;
using Fdt.Dtm;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART {

  public class VerificationDtmFunction : AdvFunctionBaseBL {

    private HartParameterAccessor hartParameterAccessor;
    private MessageHandlerManager messageHandlerMananger;
    private HartParameterProvider hartParameterProviderIns;

    /// <summary>
    /// It should a singleton instance.
    /// </summary>
    public override IFunctionComponentAdaptor FunctionComponentAdaptor {
      // Returns the same lazily built accessor that Initialize configures, so the adaptor exposed
      // here only carries parameter and dataset access after Initialize has run.
      get { return (HartParameterAccessor); }
    }

    public override void Initialize(IFunctionAdaptor functionComponent) {
      // base.Initialize runs first, before the accessor is given its access objects.
      base.Initialize(functionComponent);
      // Reading HartParameterAccessor here builds the accessor if no earlier call has created it.
      HartParameterAccessor.ParameterAccess = (IParameterAccess)CreateHartParameterAccess(functionComponent);
      HartParameterAccessor.DatasetAccess = CreateDatasetAccess(functionComponent);
    }

    /// <summary>
    /// Every call builds fresh read and write command tables from ReadCommands and WriteCommands.
    /// </summary>
    private HartParameterAccess CreateHartParameterAccess(IFunctionAdaptor functionComponent) {
      return new HartParameterAccess(functionComponent) {
        ReadCommands = (new ReadCommands()).GetReadCommands(),
        WriteCommands = (new WriteCommands()).GetWriteCommands()
      };
    }

    private DatasetAccess CreateDatasetAccess(IFunctionAdaptor functionComponent) {
      return new DatasetAccess(functionComponent);
    }

    public HartParameterAccessor HartParameterAccessor {
      get {
        if (hartParameterAccessor == null) {
          // The parameter list, the read and write command-to-parameter maps, and the dataset
          // symbol table are loaded once here and kept with the accessor.
          hartParameterAccessor = new HartParameterAccessor() {
            Parameters = (new HartParameters()).GetParameters(),
            ReadCmdParameters = (new ReadCmdParametersDictionary()).GetReadCmdParameters(),
            WriteCmdParameters = (new WriteCmdParametersDictionary()).GetWriteCmdParameters(),
            DataSetSymbolIdTable = (new DatasetSymbolIdDictionary()).GetSymbolIdDictionay(),
          };
        }
        return (hartParameterAccessor);
      }
    }

    public override AdvFuncMessageHandlerManager MessageHandlerMananger {
      get {
        if (messageHandlerMananger == null) {
          // Reading this property forces creation of both the accessor and the provider when they
          // do not yet exist.
          messageHandlerMananger = new MessageHandlerManager(HartParameterAccessor, HartParameterProviderIns);
        }
        return (messageHandlerMananger);
      }
    }

    protected override AdvFuncDtmRequestMessage CheckDtmRequestMessage(DtmRequestMessage request) {
      // Returns null when the request is not an AdvFuncDtmRequestMessage, because the as operator
      // does not throw.
      return request as AdvFuncDtmRequestMessage;
    }

    protected override AdvFuncDtmResponseMessage CreateDtmResponseMessage(AdvanceFunctionResponseMessage item) {
      return new AdvFuncDtmResponseMessage(item);
    }

    public HartParameterProvider HartParameterProviderIns {
      get {
        if (hartParameterProviderIns == null) {
          // Gets the provider's list from a new HartParameters instance and does not reuse the
          // accessor's Parameters.
          List<HartDeviceParameter> parameters = new HartParameters().GetParameters();
          hartParameterProviderIns = new HartParameterProvider(parameters);
        }
        return (hartParameterProviderIns);
      }
    }
  }

  public class HartParameterProvider : IHartParameterProvider {

    public HartParameterProvider(List<HartDeviceParameter> parameters) {
      this.parameters = parameters;
    }

    private List<HartDeviceParameter> parameters { get; set; }

    IList<HartDeviceParameter> IHartParameterProvider.DeviceParameters {
      get {
        return parameters;
      }
    }

    public Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype GetParameterDataType(string name) {
      Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype type = default(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype);
      // The loop scans the whole list without breaking. Matching is ordinal and case-sensitive, so
      // if IDs repeat, the last match wins. A missing name returns default(Datatype).
      foreach (var item in parameters) {
        if (string.Equals(item.ID, name)) {
          type = item.ValueType;
        }
      }
      return type;
    }

    public HartDeviceParameter GetParameter(string name) {
      HartDeviceParameter parameter = null;
      foreach (var item in parameters) {
        if (string.Equals(item.ID, name)) {
          // Returns a new HartDeviceParameter that copies only ID, ValueType, DataSize and
          // IsPacedASCIIString, so setting these on the result does not change the stored item.
          // The last match wins, and an unknown name returns null.
          parameter = new HartDeviceParameter(item.ID, item.ValueType) {
            DataSize = item.DataSize,
            IsPacedASCIIString = item.IsPacedASCIIString,
          };
        }
      }
      return parameter;
    }
  }
}

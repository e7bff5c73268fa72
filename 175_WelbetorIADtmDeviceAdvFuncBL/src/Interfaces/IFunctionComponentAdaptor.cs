using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Device.AdvFunc.Interfaces
{
    /// <summary>
    /// The device side of an advanced function: the message handlers read and write device
    /// parameters and save them to or load them from the dataset through it. FunctionAdaptor is the
    /// frame's adaptor handed in by Initialize.
    /// </summary>
    public interface IFunctionComponentAdaptor
    {
        IFunctionAdaptor FunctionAdaptor { get; set; }

        Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog.TraceLogger TraceLogger { get; }

        Welbetor.IA.Dtm.AdvFunc.Comm.DatasetAccess DatasetAccess { get; set; }

        bool ReadParameter(string id, out ReadParameterResponseInfo response);

        bool ReadParameter(List<string> ids, out List<ReadParameterResponseInfo> responses);

        bool WriteParameter(string id, DataValue value, out WriteParameterResponseInfo response);

        bool WriteParameter(Dictionary<string, DataValue> values, out List<WriteParameterResponseInfo> responses);

        bool SaveToDataset(Dictionary<string, DataValue> values, out List<SaveToDatasetResponseInfo> responses);

        bool LoadFromDataset(IList<string> ids, out List<LoadFromDatasetResponseInfo> responses);
    }
}

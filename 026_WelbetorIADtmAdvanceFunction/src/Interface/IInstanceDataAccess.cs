namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// Reads and writes parameters stored in the DTM instance (the data set); the function reaches
    /// it through IFunctionAdaptor.InstanceDataAccess.
    /// </summary>
    public interface IInstanceDataAccess : IDataAccess
    {
    }
}

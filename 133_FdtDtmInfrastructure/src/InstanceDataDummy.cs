using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.DataAccess;

namespace Fdt.Dtm.Infrastructure
{
  /// <summary>
  /// Defines an instance of a DTM.
  /// 
  /// </summary>
  public class InstanceDataDummy : IInstanceData, IData
  {
    /// <summary>
    /// Stays null until SetDtmCommonComponent is called; every Begin method and every event raiser
    /// dereferences it, so it must be set first.
    /// </summary>
    private IDtmComponent _DtmComponent = null;
    /// <summary>
    /// Only changed through SetModifiedInDtm; setting it does not raise ModifiedInDtmChanged.
    /// </summary>
    private ModificationInDtm _modifiedInDtm;

    /// <summary>
    /// Initializes a new instance of the <see cref="InstanceDataDummy"/> class.
    /// </summary>
    public InstanceDataDummy()
    {
    }


    #region Non API methods
    /// <summary>
    /// Used to set the dtm common component.
    /// </summary>
    /// <param name="dtmComponent">The dtm common component.</param>
    public void SetDtmCommonComponent(IDtmComponent dtmComponent)
    {
      // Must run before any Begin call, because each one starts its operation through this
      // component.
      _DtmComponent = dtmComponent;
    }

    /// <summary>
    /// Stores the status only; no event is raised, so subscribers are not told about this change.
    /// </summary>
    public void SetModifiedInDtm(ModificationInDtm status)
    {
      _modifiedInDtm = status;
    }
    #endregion

    #region Implementation of IInstanceData

    #region IData DataInfo
    /// <summary>
    /// Returns the data types which are supported by the FDT DTM
    /// </summary>
    /// <param name="progress">The progress of the <paramref name="progress"/>.</param>
    /// <param name="callback">The callback.</param>
    /// <param name="asyncState">The async state.</param>
    public System.IAsyncResult BeginGetDataInfo(
      Fdt.ProgressCallback progress,
      System.AsyncCallback callback, object asyncState)
    {

      // Stub: the operation always yields a default DataInfo, which reports no supported data.
      var operation = new DtmOperation<DataInfo>(
        "IInstanceData.BeginGetDataInfo",
        (context, cancellationToken) =>
        {
          DataInfo info = new DataInfo();
          return info;
        });

      // Starts the work asynchronously; the returned operation is the IAsyncResult that End and
      // Cancel later cast back.
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);

      return operation;

    }
    /// <summary>
    /// Cancels the operation from the GetDataInfo() API method.
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginGetDataInfo method or null</param>
    public void CancelGetDataInfo(System.IAsyncResult asyncResult)
    {
      // Null is rejected even though the documentation says null is accepted.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();

    }
    /// <summary>
    /// Ends the specified asynchronous request for the GetDataInfo method
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginGetDataInfo method or null</param>
    /// <returns>Parameter <see cref="DataInfo"/></returns>
    public DataInfo EndGetDataInfo(System.IAsyncResult asyncResult)
    {
      // The cast below expects the object returned by BeginGetDataInfo; an IAsyncResult from any
      // other source throws InvalidCastException.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      // GetResult returns the DataInfo produced by the operation, or surfaces its failure or
      // cancellation.
      return ((DtmOperation<DataInfo>)asyncResult).GetResult();
    }
    #endregion

    #region IData Read
    /// <summary>
    /// Reads a specific value to the corresponding parameters.
    /// </summary>
    /// <param name="readRequests">The list containing the reference which shall be read. <paramref name="readRequests"/></param>
    /// <param name="progress">The progress of the <paramref name="progress"/>.</param>
    /// <param name="callback">The callback.</param>
    /// <param name="asyncState">The async state.</param>
    public System.IAsyncResult BeginRead(
      Fdt.FdtList<ReadRequest> readRequests,
      Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progress,
      System.AsyncCallback callback, object asyncState)
    {

      // Stub: readRequests are ignored and the result is always an empty list, so no request gets
      // a response entry.
      var operation = new DtmOperation<FdtList<ResponseInfo>>(
        "IInstanceData.BeginRead",
        (context, cancellationToken) =>
        {
          return new FdtList<ResponseInfo>();
        });

      // Progress, callback and asyncState are not passed to the operation, so the callback is
      // never invoked from here.
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);

      return operation;

    }
    /// <summary>
    /// Cancels the operation from the Read API method.
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginRead method or null</param>
    public void CancelRead(System.IAsyncResult asyncResult)
    {
      // Cancelling goes through the non-generic DtmOperation base, so this accepts an operation
      // from any Begin method.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();
    }
    /// <summary>
    /// Ends the specified asynchronous request for the Read method
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginRead method or null</param>
    /// <returns>Parameter <see cref="FdtList{ResponseInfo}"/></returns>
    public FdtList<ResponseInfo> EndRead(System.IAsyncResult asyncResult)
    {
      // The result type must be FdtList<ResponseInfo>; reads and writes share that type, so End
      // calls can be swapped by mistake without any error.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      return ((DtmOperation<FdtList<ResponseInfo>>)asyncResult).GetResult();
    }
    #endregion

    #region IData Write
    /// <summary>
    /// Writes specific values to be used by the DTM
    /// </summary>
    /// <param name="writeRequests">The list containing the reference which shall be write including the values to be used <paramref name="writeRequests"/></param>
    /// <param name="progress">The progress of the <paramref name="progress"/>.</param>
    /// <param name="callback">The callback.</param>
    /// <param name="asyncState">The async state.</param>
    public System.IAsyncResult BeginWrite(
      FdtList<WriteRequest> writeRequests,
      Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progress,
      System.AsyncCallback callback, object asyncState)
    {

      // Stub: writeRequests are ignored and nothing is stored; an empty response list is returned.
      var operation = new DtmOperation<FdtList<ResponseInfo>>(
        "IInstanceData.BeginWrite",
        (context, cancellationToken) =>
        {
          return new FdtList<ResponseInfo>();
        });

      // Like the other Begin methods, this needs SetDtmCommonComponent to have run first, or it
      // throws NullReferenceException.
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);

      return operation;

    }

    /// <summary>
    /// Cancels the operation from the Write API method.
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginWrite method or null</param>
    public void CancelWrite(System.IAsyncResult asyncResult)
    {
      // Null is rejected despite the documented "or null".
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();
    }
    /// <summary>
    /// Ends the specified asynchronous request for the Write method
    /// </summary>
    /// <param name="asyncResult">
    /// the IAsyncResult returned from the BeginWrite method or null</param>
    /// <returns>Parameter <see cref="FdtList{ResponseInfo}"/></returns>
    public FdtList<ResponseInfo> EndWrite(System.IAsyncResult asyncResult)
    {
      // GetResult returns the empty list from the stub operation.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      return ((DtmOperation<FdtList<ResponseInfo>>)asyncResult).GetResult();
    }
    #endregion 

    #region IData Status Event

    /// <summary>
    /// Occurs when data became unavailable or available.
    /// </summary>
    public event Fdt.Dtm.DataAccess.DataInfoChangedEventHandler DataInfoChanged;

    /// <summary>
    /// The handler is copied to a local so that an unsubscribe on another thread between the check
    /// and the call cannot cause a null invocation.
    /// </summary>
    private void OnDataInfoChanged(Fdt.FdtList<Fdt.IdReference> changedaccessbiledata)
    {
      DataInfoChangedEventHandler eventHandler = DataInfoChanged;
      // The object cast keeps the check a plain reference comparison. The sender passed to
      // handlers is the DTM system tag, not this object.
      if ((object)eventHandler != null)
        eventHandler(_DtmComponent.RuntimeInformation.DtmSystemTag, changedaccessbiledata);
    }

    /// <summary>
    /// Returns the default enum value until SetModifiedInDtm has been called.
    /// </summary>
    public ModificationInDtm ModifiedInDtm
    {
      get { return _modifiedInDtm; }
    }

    public event Fdt.Dtm.DataAccess.ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

    /// <summary>
    /// Raises only when called; the SetModifiedInDtm path does not call it.
    /// </summary>
    private void OnModifiedInDtmChanged(bool modifiedindtm)
    {
        ModifiedInDtmChangedEventHandler eventHandler = ModifiedInDtmChanged;
        if ((object)eventHandler != null)
            eventHandler(_DtmComponent.RuntimeInformation.DtmSystemTag, modifiedindtm);
    }
    #endregion

    #region IData Value Event

    /// <summary>
    /// Occurs when data value has changed.
    /// </summary>
    public event Fdt.Dtm.DataAccess.DataInfoChangedEventHandler DataValueChanged;

    /// <summary>
    /// Uses DataInfoChangedEventHandler as well, so value-change subscribers get the same
    /// tag-and-id-list signature as DataInfoChanged.
    /// </summary>
    private void OnDataValueChanged(Fdt.FdtList<Fdt.IdReference> changedaccessbiledata)
    {
      DataInfoChangedEventHandler eventHandler = DataValueChanged;
      if ((object)eventHandler != null)
        eventHandler(_DtmComponent.RuntimeInformation.DtmSystemTag, changedaccessbiledata);
    }
    #endregion

    #endregion
  }
}

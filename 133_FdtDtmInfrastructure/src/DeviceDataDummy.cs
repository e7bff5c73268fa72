/*
 * Answers the DTM's IDeviceData calls with fixed empty results that still go through the
 * component's operation machinery. Each Begin method wraps a lambda returning an empty result in a
 * DtmOperation, starts it asynchronously on _DtmComponent.DtmOperation and returns the operation
 * as the IAsyncResult. The matching End method casts that object back to its generic type and
 * calls GetResult, and each Cancel method casts it to DtmOperation and calls Cancel. A component
 * must be set before any Begin call.
 */
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.DataAccess;

namespace Fdt.Dtm.Infrastructure
{
  /// <summary>
  /// Device data of a device model without a user interface: no device data is offered, so the
  /// data info is empty and reads and writes answer with empty response lists. Like
  /// InstanceDataDummy it runs its operations on the DTM component, which the device model passes
  /// in its constructor, before the component is set; SetDtmCommonComponent supplies it later.
  /// </summary>
  public class DeviceDataDummy : IDeviceData
  {
    /// <summary>
    /// Read when each Begin method runs, so a null component there throws NullReferenceException.
    /// </summary>
    private IDtmComponent _DtmComponent;

    public DeviceDataDummy(IDtmComponent dtmComponent)
    {
      _DtmComponent = dtmComponent;
    }

    /// <summary>
    /// Only Begin calls made after this use the new component.
    /// </summary>
    public void SetDtmCommonComponent(IDtmComponent dtmComponent)
    {
      _DtmComponent = dtmComponent;
    }

    /// <summary>
    /// Constant, since nothing in the dummy changes data.
    /// </summary>
    public ModificationInDtm ModifiedInDtm
    {
      get { return ModificationInDtm.NotModified; }
    }

    public event DataInfoChangedEventHandler DataInfoChanged;

    public event DataInfoChangedEventHandler DataValueChanged;

    public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

    public System.IAsyncResult BeginGetDataInfo(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
    {
      // The lambda ignores its context and cancellation token and yields a new, empty DataInfo.
      var operation = new DtmOperation<DataInfo>("IDeviceData.BeginGetDataInfo", (context, cancellationToken) => new DataInfo(), callback, asyncState);
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
      return operation;
    }

    public void CancelGetDataInfo(System.IAsyncResult asyncResult)
    {
      // The cast to the non-generic DtmOperation accepts an operation from any Begin method here;
      // another IAsyncResult type throws InvalidCastException.
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();
    }

    public DataInfo EndGetDataInfo(System.IAsyncResult asyncResult)
    {
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      return ((DtmOperation<DataInfo>)asyncResult).GetResult();
    }

    public System.IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, System.AsyncCallback callback, object asyncState)
    {
      // The requests and progress callback go unused: the result is one empty list, not one entry
      // per request.
      var operation = new DtmOperation<FdtList<ResponseInfo>>("IDeviceData.BeginRead", (context, cancellationToken) => new FdtList<ResponseInfo>(), callback, asyncState);
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
      return operation;
    }

    public void CancelRead(System.IAsyncResult asyncResult)
    {
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();
    }

    public FdtList<ResponseInfo> EndRead(System.IAsyncResult asyncResult)
    {
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      // BeginRead and BeginWrite both return DtmOperation<FdtList<ResponseInfo>>, so the cast here
      // also accepts a write operation.
      return ((DtmOperation<FdtList<ResponseInfo>>)asyncResult).GetResult();
    }

    public System.IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, System.AsyncCallback callback, object asyncState)
    {
      // As with reads, the write requests are dropped and the answer is an empty list.
      var operation = new DtmOperation<FdtList<ResponseInfo>>("IDeviceData.BeginWrite", (context, cancellationToken) => new FdtList<ResponseInfo>(), callback, asyncState);
      _DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
      return operation;
    }

    public void CancelWrite(System.IAsyncResult asyncResult)
    {
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      ((DtmOperation)asyncResult).Cancel();
    }

    public FdtList<ResponseInfo> EndWrite(System.IAsyncResult asyncResult)
    {
      if (asyncResult == null)
      {
        throw new System.ArgumentNullException("asyncResult");
      }

      return ((DtmOperation<FdtList<ResponseInfo>>)asyncResult).GetResult();
    }
  }
}

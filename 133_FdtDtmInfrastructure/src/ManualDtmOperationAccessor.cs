using System;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Fdt.Dtm.Infrastructure
{
  /// <summary>
  /// Gives thread safe access to result set and exception functions on the DtmOperation
  /// dispatched thread.
  /// </summary>
  public sealed class ManualDtmOperationAccessor<T>
  {
    /// <summary>
    /// Gets or sets the operation.
    /// </summary>
    /// <value>The operation.</value>
    internal ManualDtmOperation<T> Operation { get; set; }

    /// <summary>
    /// Sets the result.
    /// 
    /// </summary>
    /// <param name="result">The result.</param>
    public void SetResult(T result)
    {
      // Operation is only ever assigned internally; calling this before it is set throws
      // NullReferenceException. Completion semantics are those of ManualDtmOperation.
      Operation.SetResult(result);
    }

    /// <summary>
    /// Sets the exception and completes the operation.
    /// 
    /// </summary>
    /// <param name="ex">The exception.</param>
    public void SetException(Exception ex)
    {
      // The exception is handed to the operation, which then counts as completed; callers waiting
      // on it see this exception.
      Operation.SetException(ex);
    }

    /// <summary>
    /// Sets the operation as canceled.
    /// 
    /// </summary>
    public void SetCancelled()
    {
      // Without a message the operation is only marked cancelled; the overload below also supplies
      // a cancellation exception.
      Operation.SetCancelled();
    }

    /// <summary>
    /// Sets the operation as canceled with a cancellation exception.
    /// 
    /// </summary>
    /// <param name="message">The message of the cancellation exception.</param>
    public void SetCancelled(string message)
    {
      Operation.SetCancelled(message);
    }
  }
}

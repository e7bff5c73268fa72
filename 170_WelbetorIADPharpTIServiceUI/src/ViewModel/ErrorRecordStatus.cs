/*
 * Three status levels for an error record: Normal, Warning and Error.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel {
    public enum ErrorRecordStatus { Normal, Warning, Error }
}

/*
 * The four service pages: Start, Uploading, Result and Report.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel {
    public enum ServicePages { Start, Uploading, Result, Report }
}

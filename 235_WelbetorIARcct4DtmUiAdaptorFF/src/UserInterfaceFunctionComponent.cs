using Fdt;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Datatypes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Wraps the frame-supplied component. Every member passes through to it except GetDtmTypeInfo,
    /// which reports a fixed product name.
    /// </summary>
    public class UserInterfaceFunctionComponent : IUserInterfaceFunctionComponent
    {
         /// <summary>
         /// Never null-checked, so a null funcComponent only fails when a member is first used.
         /// </summary>
         private  IUserInterfaceFunctionComponent functionComponent;

         /// <summary>
         /// Keeps a reference to the given component without copying it, so later changes made by
         /// the frame stay visible.
         /// </summary>
         public UserInterfaceFunctionComponent(IUserInterfaceFunctionComponent funcComponent)
         {
             functionComponent = funcComponent;
         }

        /// <summary>
        /// Offers Dtm operations like create/save/open project.
        /// </summary>
        public IDtmOperationController  DtmOperation
        {
            // Forwarded so that project operations act on the frame's real controller.
            get { return functionComponent.DtmOperation; }
        }

         
        /// <summary>
        /// Gets the DTM's physical installation path.
        /// </summary>
        public string DtmRootPath
        {
            // Forwarded so that the wrapped screens resolve files against the real installation
            // path.
            get { return functionComponent.DtmRootPath; }

        }

         
        /// <summary>
        /// Gets the service through that user interface messages can be shown by the DTM.
        /// </summary>
        public IDtmUiMessaging DtmUiMessaging
        {
            get { return functionComponent.DtmUiMessaging; }
        }

         
        /// <summary>
        /// Allows to control the frame user interface (start/stop blocking and update the progress bar).
        /// </summary>
        public IFrameUi FrameUi
        {
            get { return functionComponent.FrameUi; }
        }

         
        /// <summary>
        /// Getter to get the functions controller instance.
        /// </summary>
        /// <value>The functions controller instance.</value>
        public IUserInterfaceFunctionController Function
        {
            get { return functionComponent.Function; }
        }

         
        /// <summary>
        /// Properties (like ProductName, ProductRevision, ...) about the DTM.
        /// </summary>
        /// <returns>Product type info for this instance.</returns>
        public TypeInfo GetDtmTypeInfo()
        {
            // A new object is returned on each call and nothing is read from functionComponent.
            // Only ProductName is set; every other TypeInfo property keeps its default.
            RCCTTypeInfo rccTTypeInfo = new RCCTTypeInfo();
            // The wrapped screens see this product name no matter what the frame's component
            // reports.
            rccTTypeInfo.ProductName = "ROTAMASS4";
            return rccTTypeInfo;
        }

         
         
        /// <summary>
        /// Used by the UI to log messages.
        /// </summary>
        /// <value>The logger.</value>
        public IDtmLogger Logger
        {
            get { return functionComponent.Logger; }
        }

         
        /// <summary>
        /// Get the user info.
        /// </summary>
        public UserInfo GetUserInfo()
        {
            // Forwarded on every call; the result is not cached.
            return functionComponent.GetUserInfo();
        }

    }


    /// <summary>
    /// Adds no members; it exists so that GetDtmTypeInfo can build a TypeInfo here.
    /// </summary>
    public class RCCTTypeInfo : TypeInfo
    {
        /// <summary>
        /// Only calls the base constructor, so every property starts at TypeInfo's defaults.
        /// </summary>
        public RCCTTypeInfo()
            : base()
        {
        }
    }
}

/*
 * Reads the event management parameters from an XML resource embedded beside
 * RcctEventParametersConfiguration; the base class requests them when RequestHandler is first
 * read.
 */
namespace Welbetor.IA.Rcct4.Dtm.Function.EventManagement
{
    using System.Collections.Generic;
    using System.Reflection;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct4.Dtm.Parameters;

    public class EventManagementDtmFunction : EventManagementDtmFunctionBase
    {
        protected override IEnumerable<RCCTEventParametersInfo> GetParams()
        {
            string resourcePath = "ParameterConfig.EventsMngtParameters.xml";
            var assembly = typeof(RcctEventParametersConfiguration);
            Assembly assm = Assembly.GetAssembly(assembly);
            // The lookup name is that type's namespace, a dot, then the dotted folder path;
            // GetManifestResourceStream returns null when no resource matches that name.
            string path = string.Format("{0}.{1}", assembly.Namespace, resourcePath);
            var eventMngParams = SerializationHelper.DeserializeDataContract<RcctEventParametersConfiguration>(assm.GetManifestResourceStream(path));

            return eventMngParams.Parameters;
        }
    }
}

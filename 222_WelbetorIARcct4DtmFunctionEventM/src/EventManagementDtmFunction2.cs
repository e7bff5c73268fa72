/*
 * Supplies handler parameters like EventManagementDtmFunction but from the resource
 * EventsMngtParameters2.xml, deserialized into RcctEventParametersConfiguration; the base class
 * requests them when RequestHandler is first read.
 */
namespace Welbetor.IA.Rcct4.Dtm.Function.EventManagement
{
    using System.Collections.Generic;
    using System.Reflection;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct4.Dtm.Parameters;

    public class EventManagementDtmFunction2 : EventManagementDtmFunctionBase
    {
        protected override IEnumerable<RCCTEventParametersInfo> GetParams()
        {
            string resourcePath = "ParameterConfig.EventsMngtParameters2.xml";
            var assembly = typeof(RcctEventParametersConfiguration);
            Assembly assm = Assembly.GetAssembly(assembly);
            string path = string.Format("{0}.{1}", assembly.Namespace, resourcePath);
            // Only the deserialized configuration's Parameters are returned; the base class wraps
            // them in a fresh configuration.
            var eventMngParams = SerializationHelper.DeserializeDataContract<RcctEventParametersConfiguration>(assm.GetManifestResourceStream(path));

            return eventMngParams.Parameters;
        }
    }
}

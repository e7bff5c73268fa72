/*
 * Builds a path for a file name next to the executing assembly, returning an empty string if any
 * step throws.
 */
using System;

using System.IO;

using System.Reflection;

 

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility

{

    public class FilePahUtility

    {

        public static string GetGetExecutingRelatedPath(string fileName)

        {

            try

            {

                // Path.Combine returns fileName alone when it is an absolute path.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);

            }

            catch (Exception)

            {

            }

            return string.Empty;

        }

    }

}

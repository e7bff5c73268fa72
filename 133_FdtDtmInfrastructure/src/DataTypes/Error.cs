/*
 * Pairs a parameter name with its communication error, and gathers such pairs in one list that
 * callers fill through the read-only getter.
 */
using System.Collections.Generic;
using Fdt.Communication;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    public class Error
    {
        public string ParameterName { get; set; }
        public CommunicationError CommunicationError { get; set; }
    }

    public class ErrorContainer
    {
        public List<Error> Errors
        {
            get { return errors; }
        }

        private readonly List<Error> errors = new List<Error>();
    }
}

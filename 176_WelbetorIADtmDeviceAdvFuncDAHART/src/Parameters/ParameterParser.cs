/*
 * Pairs a parameter ID with the parser that extracts that parameter's value from a command's read
 * response.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters
{
    public class ParameterParser
    {
        public ParameterParser(string id, IReadResponseParser parser)
        {
            ID = id;
            Parser = parser;
        }
        public string ID { get; set; }
        public IReadResponseParser Parser { get; set; }
    }
}

/*
 * Defines a read command that sends no request data and passes back the raw device response only
 * when that response is a byte array longer than two bytes.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using System.Linq;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands
{
    public class JustReadCommand : HartReadCommand
    {
        public JustReadCommand(string symbolId) : base(symbolId)
        {
        }

        public override DataValue GetSendData()
        {
            // An empty byte array, so the command carries no request payload.
            byte[] data = new byte[] { };
            return new BinaryByteArrayValue(data);
        }

        /// <summary>
        /// Returns the incoming value unchanged when it is accepted. A null value, a value that is
        /// not a BinaryByteArrayValue, or one of two bytes or fewer all give null: a 2-byte
        /// response is rejected, while a 3-byte one is returned as is.
        /// </summary>
        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue retValue = null;

            retValue = value;
            if (retValue != null)
            {
                if (value is BinaryByteArrayValue)
                {
                    BinaryByteArrayValue byteArray = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                    if (byteArray == null)
                    {
                        retValue = null;
                    }
                    else if (byteArray.Value.Count() <= 2)
                    {
                        retValue = null;
                    }

                }
                else
                {
                    retValue = null;
                }
            }

            return retValue;
        }

    }
}

using QualeNor.Model;

namespace QualeNor.Service.EJX910.Model.Variables
{
    /// <summary>
    /// Describe the property information of Parameter class.
    /// </summary>
    public class HistoryParameterInfo : ParameterInfo
    {

        /// <summary>
        /// Gets the parte or block name of WriteRequest for read value.
        /// </summary>
        /// <value>The parte or block name.</value>
        public string Send1Parameter { get; set; }

        /// <summary>
        /// Gets the sub part or block name of WriteRequest for read value.
        /// </summary>
        /// <value>The sub part or block name.</value>
        public string Send1SubParameter { get; set; }

        /// <summary>
        /// Gets the address index.
        /// </summary>
        /// <value>The address index.</value>
        public uint Send1Value { get; set; }

        /// <summary>
        /// Gets the parte or block name of WriteRequest for read value.
        /// </summary>
        /// <value>The parte or block name.</value>
        public string Send2Parameter { get; set; }

        /// <summary>
        /// Gets the sub part or block name of WriteRequest for read value.
        /// </summary>
        /// <value>The sub part or block name.</value>
        public string Send2SubParameter { get; set; }


        /// <summary>
        /// Gets the Send2Value.
        /// </summary>
        /// <value>The address index.</value>
        public int Send2Value { get; set; }
        /// <summary>
        /// Gets the parte or block name of ReadRequest.
        /// </summary>
        /// <value>The receive parte or block name.</value>
        public string ReceiveParameter { get; set; }
        /// <summary>
        /// Gets the sub part or block name of ReadRequest.
        /// </summary>
        /// <value>The sub part or block name.</value>
        public string ReceiveSubParameter { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoryParameterInfo"/> class.
        /// </summary>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <param name="name">The name.</param>
        /// <param name="blockTag">The block tag.</param>
        /// <param name="send1Parameter">The send1 parameter.</param>
        /// <param name="send1SubParameter">The send1 sub parameter.</param>
        /// <param name="send1value">The send1 value.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="valueBytesSize">Size of the value bytes.</param>
        /// <param name="bytesReverse">if set to <c>true</c> [bytes reverse].</param>
        /// <param name="displayFormatstring">The display formatstring.</param>
        /// <param name="fixedUnit">The fixed unit.</param>
        /// <param name="access">The access.</param>
        /// <param name="displayType">Type of the display.</param>
        public HistoryParameterInfo(int arrayIndex, string name, string blockTag, string send1Parameter, string send1SubParameter, uint send1value, string send2Parameter, string send2SubParameter, int send2value, string receiveParameter, string receiveSubParameter, TValueType valueType, int valueBytesSize, bool bytesReverse, string displayFormatstring, string fixedUnit = "", ParameterAccessibility access = ParameterAccessibility.READ, TDisplayType displayType = TDisplayType.DISPLAYTYPE_VALUE)
            : base(arrayIndex, name, blockTag, "", "", valueType, valueBytesSize, bytesReverse, displayFormatstring, fixedUnit, access, displayType)
        {
            // The base class receives empty parameter and sub-parameter names. The addressing for
            // history reads lives only in these properties: two write requests, each with its own
            // value, and one read request.
            this.Send1Parameter = send1Parameter;
            this.Send1SubParameter = send1SubParameter;
            // Send1Value is unsigned, while Send2Value is signed, so the two write values do not
            // share a range.
            this.Send1Value = send1value;

            this.Send2Parameter = send2Parameter;
            this.Send2SubParameter = send2SubParameter;
            this.Send2Value = send2value;

            // The read side has no value of its own. It names only the block and sub-block that
            // the response is read from.
            this.ReceiveParameter = receiveParameter;
            this.ReceiveSubParameter = receiveSubParameter;
        }
    }
}

/*
 * Returns an AGA8 detail method name and a list of doubles named Y21. The Y21 getter lazily
 * replaces null with an empty list, so readers of the property never see null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupAgaInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='y21'>GasCompData。</param>
        public GetNaturalGasSetupAgaInfoResponseMessage(string methodName, List<double> y21)
        {
            this.Gbl_Aga8DetailMethodName = methodName;
            this.Y21 = y21;
        }

        #endregion

        #region Property

        /// <summary>
        /// Not marked IsRequired, so a message without this element still deserializes, and the
        /// property stays null.
        /// </summary>
        [DataMember]
        public string Gbl_Aga8DetailMethodName { get; set; }

        /// <summary>
        /// Backing field. It can be null after construction with a null list, or after
        /// deserialization, which runs neither constructors nor field initializers.
        /// </summary>
        private List<double> y21;
        /// <summary>
        /// GasCompData。
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> Y21
        {
            get
            {
                // Creating the list on first read means a null list is serialized as an empty
                // list, not as nil.
                if (this.y21 == null)
                {
                    // The new list is stored in the field, so later reads return the same
                    // instance.
                    this.y21 = new List<double>();
                }
                return this.y21;
            }
            // The private setter lets the constructor and the serializer assign the list. Outside
            // code can only change its contents. The constructor keeps the caller's list instance
            // without copying it.
            private set
            {
                this.y21 = value;
            }
        }

        #endregion
    }
}

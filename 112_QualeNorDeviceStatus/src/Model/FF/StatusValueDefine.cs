/*
 * StatusValueDefine names a status word and its device address; FFStatusValue pairs that name with
 * the variable read for it and exposes its numeric value.
 */
using System;
using QualeNor.Model.Variables;
namespace QualeNor.DeviceStatus.Model.FF
{
    public class StatusValueDefine
    {
        public StatusValueDefine(string name, string fb, string parameter, string subParameter)
        {
            Name = name;
            FB = fb;
            Parameter = parameter;
            SubParameter = subParameter;
        }
        public String Name { get; set; }
        public string FB { get; set; }
        public string Parameter { get; set; }
        public string SubParameter { get; set; }
     }
   
    public class FFStatusValue
    {
        private String name;
        private Variable variable;
        public String Name
        {
            get { return name; }
        }
        public Variable Variable
        {
            get { return variable; }
        }
        public FFStatusValue(String name,Variable variable)
        {
            this.name = name;
            this.variable = variable;
        }
        /// <summary>
        /// Parses the variable's display text as an unsigned decimal number, e.g. "12" gives 12; a
        /// null variable, or text that does not parse such as "0x0C" or "-5", gives null.
        /// </summary>
        public UInt32? Value
        {
            get
            {
                UInt32 temp = 0;
                if(Variable!=null && UInt32.TryParse(Variable.DisplayValue,out temp))
                {
                    return temp;
                }
                return null;
            }
        }
    }
}

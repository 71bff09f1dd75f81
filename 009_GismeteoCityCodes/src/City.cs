/*
 * Holds a city's name and its code, with the code stored as text left-padded with zeros to at
 * least five digits.
 */
using System;

namespace GismeteoCityCodes
{
    public class City
    {
        public City(string name, UInt32 code)
        {
            this.Name = name;
            // Example: code 42 fails every test down to >= 10, so it becomes "000" + "42" =
            // "00042". Codes of 10000 or more keep all their digits without padding.
            if (code >= 10000) this.Code = code.ToString();
            else if (code >= 1000) this.Code = "0" + code.ToString();
            else if (code >= 100) this.Code = "00" + code.ToString();
            else if (code >= 10) this.Code = "000" + code.ToString();
            else this.Code = "0000" + code.ToString();
        }

        private string _name;
        private string _code;

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }
    }
}
